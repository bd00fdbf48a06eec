/*
 * A drop-down filter chip. Its shown label gets a trailing colon while a non-empty filter summary
 * is set, and it opens an attached action list under a template part. Changes to FilterSummary
 * recompute the read-only IsFiltering. Changes to Text or IsFiltering both recompute the read-only
 * DisplayText, so the label stays in step with either input. The action list is placed below the
 * element named "ActionListPlacementTarget", and its open state is two-way bound to
 * IsDropDownOpen. OnApplyTemplate refreshes the target once the template exists, and hiding the
 * control closes the drop-down.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace PRITENO.UI
{
	public class FilterPill : Control
	{
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(FilterPill), null);
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(FilterPill), new PropertyMetadata(string.Empty, OnTextChanged));

		/// <summary>
		/// Only this class can set DisplayText, through this key. The property is registered under
		/// the name "DisplayText", so bindings must use that name rather than the field name.
		/// </summary>
		private static readonly DependencyPropertyKey ActualTextPropertyKey =
			DependencyProperty.RegisterReadOnly("DisplayText", typeof(string), typeof(FilterPill), new PropertyMetadata(string.Empty));

		/// <summary>
		/// Public read-only handle that bindings and templates use to read DisplayText.
		/// </summary>
		public static readonly DependencyProperty ActualTextProperty = ActualTextPropertyKey.DependencyProperty;
		/// <summary>
		/// There is no default value, so FilterSummary starts as null, which counts as "not
		/// filtering".
		/// </summary>
		public static readonly DependencyProperty FilterSummaryProperty =
			DependencyProperty.Register("FilterSummary", typeof(string), typeof(FilterPill), new PropertyMetadata(OnFilterSummaryChanged));

		/// <summary>
		/// The default is false. WPF runs the callback only when the effective value changes, so
		/// setting the same state again does not rebuild DisplayText.
		/// </summary>
		private static readonly DependencyPropertyKey IsFilteringPropertyKey =
			DependencyProperty.RegisterReadOnly("IsFiltering", typeof(bool), typeof(FilterPill), new PropertyMetadata(OnIsFilteringChanged));

		public static readonly DependencyProperty IsFilteringProperty = IsFilteringPropertyKey.DependencyProperty;

		public static readonly DependencyProperty IsDropDownOpenProperty =
			DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(FilterPill), null);

		public static readonly DependencyProperty ActionListProperty =
			DependencyProperty.Register("ActionList", typeof(ActionList), typeof(FilterPill), new PropertyMetadata(OnActionListChanged));

		/// <summary>
		/// AffectsMeasure makes a change rerun MeasureOverride, where this value widens the desired
		/// size.
		/// </summary>
		public static readonly DependencyProperty ContentPaddingProperty =
			DependencyProperty.Register("ContentPadding", typeof(double), typeof(FilterPill), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
		

		static FilterPill()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterPill), new FrameworkPropertyMetadata(typeof(FilterPill)));
		}

		public FilterPill()
		{
			// Subscribing per instance lets the control close its drop-down when it is hidden.
			IsVisibleChanged += OnIsVisibleChanged;
		}

		public CornerRadius CornerRadius
		{
			get { return (CornerRadius)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((FilterPill)d).OnTextChanged();
		}

		private void OnTextChanged()
		{
			UpdateDisplayText();
		}

		public string DisplayText
		{
			get { return (string)GetValue(ActualTextProperty); }
			private set { SetValue(ActualTextPropertyKey, value); }
		}

		private void UpdateDisplayText()
		{
			// A null Text is treated as empty, so DisplayText is never null.
			var text = Text ?? string.Empty;
			// For example, Text "Author" with FilterSummary "x" gives "Author:", while an empty
			// summary leaves "Author".
			DisplayText = IsFiltering ? text + ":" : text;
		}

		public string FilterSummary
		{
			get { return (string)GetValue(FilterSummaryProperty); }
			set { SetValue(FilterSummaryProperty, value); }
		}

		private static void OnFilterSummaryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((FilterPill)d).OnFilterSummaryChanged();
		}

		private void OnFilterSummaryChanged()
		{
			UpdateIsFiltering();
		}

		public bool IsFiltering
		{
			get { return (bool)GetValue(IsFilteringProperty); }
			private set { SetValue(IsFilteringPropertyKey, value); }
		}

		private void UpdateIsFiltering()
		{
			// Both null and "" mean not filtering. Any other string, even whitespace, turns
			// filtering on.
			IsFiltering = !string.IsNullOrEmpty(FilterSummary);
		}

		private static void OnIsFilteringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((FilterPill)d).OnIsFilteringChanged();
		}

		private void OnIsFilteringChanged()
		{
			UpdateDisplayText();
		}

		public bool IsDropDownOpen
		{
			get { return (bool)GetValue(IsDropDownOpenProperty); }
			set { SetValue(IsDropDownOpenProperty, value); }
		}

		public ActionList ActionList
		{
			get { return (ActionList)GetValue(ActionListProperty); }
			set { SetValue(ActionListProperty, value); }
		}

		private static void OnActionListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((FilterPill)d).OnActionListChanged((ActionList)e.OldValue, (ActionList)e.NewValue);
		}

		private void OnActionListChanged(ActionList oldActionList, ActionList newActionList)
		{
			// ClearValue also drops the IsOpen binding, so a replaced list stops following this
			// pill and reverts to its own placement.
			if(oldActionList != null)
			{
				oldActionList.ClearValue(ContextMenu.IsOpenProperty);
				oldActionList.ClearValue(ContextMenu.PlacementProperty);
				oldActionList.ClearValue(ContextMenu.PlacementTargetProperty);
			}

			if(newActionList != null)
			{
				newActionList.Placement = PlacementMode.Bottom;
				// This is null until the template is applied; OnApplyTemplate sets the target
				// again afterwards.
				newActionList.PlacementTarget = ActionListPlacementTarget;
				{
					// TwoWay lets IsDropDownOpen open the list and lets the list closing itself
					// write false back.
					var binding = new Binding("IsDropDownOpen") { Source = this, Mode = BindingMode.TwoWay };
					newActionList.SetBinding(ContextMenu.IsOpenProperty, binding);
				}
			}
		}

		public double ContentPadding
		{
			get { return (double)GetValue(ContentPaddingProperty); }
			set { SetValue(ContentPaddingProperty, value); }
		}

		private FrameworkElement ActionListPlacementTarget { get; set; }

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The as-cast yields null when the template lacks the part or it is not a
			// FrameworkElement.
			ActionListPlacementTarget = GetTemplateChild("ActionListPlacementTarget") as FrameworkElement;

			// A list assigned before the template existed was given a null target, so it is
			// re-pointed here.
			var actionList = ActionList;
			if(actionList != null)
			{
				actionList.PlacementTarget = ActionListPlacementTarget;
			}
		}

		protected override Size MeasureOverride(Size constraint)
		{
			var desiredSize = base.MeasureOverride(constraint);
			// ContentPadding is added to the base width and then capped at the available width.
			// For example, base 80 plus 12 gives 92; with a constraint of 90 the result is 90. An
			// infinite constraint never caps.
			desiredSize.Width += ContentPadding;
			if(desiredSize.Width > constraint.Width)
			{
				desiredSize.Width = constraint.Width;
			}
			return desiredSize;
		}

		private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if(!IsVisible)
			{
				// Hiding the pill sets IsDropDownOpen to false, and the two-way binding closes an
				// open list.
				IsDropDownOpen = false;
			}
		}
	}
}
