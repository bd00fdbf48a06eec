using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PRITENO.UI
{
	public enum TeachingTipPlacementMode
	{
		Left,
		Right,
		TopLeft,
		LeftTop
	}

	public enum TeachingTipTailVisibility
	{
		Visible,
		Collapsed
	}

	public enum TeachingTipCloseReason
	{
		Programmatic,
		CloseButton
	}

	public class TeachingTipClosedEventArgs : EventArgs
	{
		public TeachingTipClosedEventArgs(TeachingTipCloseReason reason)
		{
			Reason = reason;
		}

		public TeachingTipCloseReason Reason { get; }
	}

	/// <summary>
	/// A tip shown in a popup beside its <see cref="Target"/> (or beside the bounds <see cref="TeachingTipHelper.ShowAt"/> gives),
	/// with a title, an optional action button and a close button.
	/// </summary>
	public class TeachingTip : ContentControl
	{
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", typeof(string), typeof(TeachingTip));

		public static readonly DependencyProperty ActionButtonContentProperty =
			DependencyProperty.Register("ActionButtonContent", typeof(object), typeof(TeachingTip));

		public static readonly DependencyProperty ActionButtonCommandProperty =
			DependencyProperty.Register("ActionButtonCommand", typeof(ICommand), typeof(TeachingTip));

		public static readonly DependencyProperty TargetProperty =
			DependencyProperty.Register("Target", typeof(FrameworkElement), typeof(TeachingTip));

		public static readonly DependencyProperty PreferredPlacementProperty =
			DependencyProperty.Register("PreferredPlacement", typeof(TeachingTipPlacementMode), typeof(TeachingTip));

		public static readonly DependencyProperty TailVisibilityProperty =
			DependencyProperty.Register("TailVisibility", typeof(TeachingTipTailVisibility), typeof(TeachingTip));

		public static readonly DependencyProperty PlacementMarginProperty =
			DependencyProperty.Register("PlacementMargin", typeof(Thickness), typeof(TeachingTip));

		public static readonly DependencyProperty IsOpenProperty =
			DependencyProperty.Register("IsOpen", typeof(bool), typeof(TeachingTip), new PropertyMetadata(false, OnIsOpenChanged));

		private Popup _popup;
		private ButtonBase _closeButton;
		private TeachingTipCloseReason _closeReason;

		static TeachingTip()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TeachingTip), new FrameworkPropertyMetadata(typeof(TeachingTip)));
		}

		public event DependencyPropertyChangedEventHandler IsOpenChanged;
		public event EventHandler Opened;
		/// <summary>Raised before the tip closes; setting <see cref="CancelEventArgs.Cancel"/> keeps it open.</summary>
		public event EventHandler<CancelEventArgs> Closing;
		public event EventHandler<TeachingTipClosedEventArgs> Closed;

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public object ActionButtonContent
		{
			get { return GetValue(ActionButtonContentProperty); }
			set { SetValue(ActionButtonContentProperty, value); }
		}

		public ICommand ActionButtonCommand
		{
			get { return (ICommand)GetValue(ActionButtonCommandProperty); }
			set { SetValue(ActionButtonCommandProperty, value); }
		}

		public FrameworkElement Target
		{
			get { return (FrameworkElement)GetValue(TargetProperty); }
			set { SetValue(TargetProperty, value); }
		}

		public TeachingTipPlacementMode PreferredPlacement
		{
			get { return (TeachingTipPlacementMode)GetValue(PreferredPlacementProperty); }
			set { SetValue(PreferredPlacementProperty, value); }
		}

		public TeachingTipTailVisibility TailVisibility
		{
			get { return (TeachingTipTailVisibility)GetValue(TailVisibilityProperty); }
			set { SetValue(TailVisibilityProperty, value); }
		}

		/// <summary>The room between the tip and its target.</summary>
		public Thickness PlacementMargin
		{
			get { return (Thickness)GetValue(PlacementMarginProperty); }
			set { SetValue(PlacementMarginProperty, value); }
		}

		public bool IsOpen
		{
			get { return (bool)GetValue(IsOpenProperty); }
			set { SetValue(IsOpenProperty, value); }
		}

		/// <summary>Screen bounds to show the tip beside instead of <see cref="Target"/> (set by <see cref="TeachingTipHelper.ShowAt"/>).</summary>
		internal Rect? TargetBounds { get; set; }

		public override void OnApplyTemplate()
		{
			if(_closeButton != null)
			{
				_closeButton.Click -= OnCloseButtonClick;
			}

			base.OnApplyTemplate();

			_closeButton = GetTemplateChild("CloseButton") as ButtonBase;
			if(_closeButton != null)
			{
				_closeButton.Click += OnCloseButtonClick;
			}
		}

		protected virtual void OnPopupOpened(object sender, EventArgs e)
		{
			Opened?.Invoke(this, EventArgs.Empty);
		}

		private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((TeachingTip)d).OnIsOpenChanged(e);
		}

		private void OnIsOpenChanged(DependencyPropertyChangedEventArgs e)
		{
			if((bool)e.NewValue)
			{
				Open();
			}
			else if(_popup != null && _popup.IsOpen)
			{
				var closing = new CancelEventArgs();
				Closing?.Invoke(this, closing);
				if(closing.Cancel)
				{
					SetCurrentValue(IsOpenProperty, true);
					return;
				}

				_popup.IsOpen = false;
			}

			IsOpenChanged?.Invoke(this, e);
		}

		private void Open()
		{
			if(_popup == null)
			{
				_popup = new Popup { AllowsTransparency = true, StaysOpen = true, Child = this };
				_popup.Opened += OnPopupOpened;
				_popup.Closed += OnPopupClosed;
			}

			Margin = PlacementMargin;
			_closeReason = TeachingTipCloseReason.Programmatic;

			var bounds = TargetBounds;
			_popup.PlacementTarget = bounds.HasValue ? null : Target;
			_popup.PlacementRectangle = bounds ?? Rect.Empty;
			switch(PreferredPlacement)
			{
				case TeachingTipPlacementMode.Right:
					_popup.Placement = PlacementMode.Right;
					break;
				case TeachingTipPlacementMode.TopLeft:
					_popup.Placement = PlacementMode.Top;
					break;
				default:
					_popup.Placement = PlacementMode.Left;
					break;
			}

			_popup.IsOpen = true;
		}

		private void OnPopupClosed(object sender, EventArgs e)
		{
			SetCurrentValue(IsOpenProperty, false);
			Closed?.Invoke(this, new TeachingTipClosedEventArgs(_closeReason));
		}

		private void OnCloseButtonClick(object sender, RoutedEventArgs e)
		{
			_closeReason = TeachingTipCloseReason.CloseButton;
			IsOpen = false;
		}
	}
}
