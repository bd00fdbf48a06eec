/*
 * A Button that only declares styling dependency properties for its theme template to read: a
 * corner radius, an icon style, background and foreground brushes for the hover, pressed and
 * disabled states, and a vector geometry with its fill and stroke thickness. It has no behaviour
 * of its own beyond the Button it inherits, and it picks up the default style keyed by its own
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRITENO.UI
{
	public class IconButton : Button
	{
		/// <summary>
		/// There is no metadata, so the radius defaults to an all-zero CornerRadius, meaning square
		/// corners unless a style sets one.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(IconButton));

		/// <summary>
		/// The default is null, so the template gets no icon style unless one is supplied.
		/// </summary>
		public static readonly DependencyProperty IconStyleProperty =
			DependencyProperty.Register("IconStyle", typeof(Style), typeof(IconButton), null);

		/// <summary>
		/// This and the other state brushes default to null. Whether a null brush falls back to the
		/// normal Background or Foreground depends on the template.
		/// </summary>
		public static readonly DependencyProperty HoverBackgroundProperty =
			DependencyProperty.Register("HoverBackground", typeof(Brush), typeof(IconButton));

		public static readonly DependencyProperty HoverForegroundProperty =
			DependencyProperty.Register("HoverForeground", typeof(Brush), typeof(IconButton));

		public static readonly DependencyProperty PressedBackgroundProperty =
			DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(IconButton));

		public static readonly DependencyProperty PressedForegroundProperty =
			DependencyProperty.Register("PressedForeground", typeof(Brush), typeof(IconButton));

		public static readonly DependencyProperty DisabledBackgroundProperty =
			DependencyProperty.Register("DisabledBackground", typeof(Brush), typeof(IconButton));

		public static readonly DependencyProperty DisabledForegroundProperty =
			DependencyProperty.Register("DisabledForeground", typeof(Brush), typeof(IconButton));

		/// <summary>
		/// This geometry defaults to null, so nothing is drawn unless a style or the caller sets
		/// it.
		/// </summary>
		public static readonly DependencyProperty DataProperty =
			DependencyProperty.Register("Data", typeof(Geometry), typeof(IconButton));

		public static readonly DependencyProperty FillProperty =
			DependencyProperty.Register("Fill", typeof(Brush), typeof(IconButton));

		/// <summary>
		/// Unlike the other properties here, the stroke thickness defaults to 1 instead of the type
		/// default of 0.
		/// </summary>
		public static readonly DependencyProperty StrokeThicknessProperty =
			DependencyProperty.Register("StrokeThickness", typeof(double), typeof(IconButton), new PropertyMetadata(1d));

		static IconButton()
		{
			// Without this override, the control would use the plain Button style instead of one
			// keyed by IconButton.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButton), new FrameworkPropertyMetadata(typeof(IconButton)));
		}
		
		public CornerRadius CornerRadius
		{
			get { return (CornerRadius)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}

		public Style IconStyle
		{
			get { return (Style)GetValue(IconStyleProperty); }
			set { SetValue(IconStyleProperty, value); }
		}

		public Brush HoverBackground
		{
			get { return (Brush)GetValue(HoverBackgroundProperty); }
			set { SetValue(HoverBackgroundProperty, value); }
		}

		public Brush HoverForeground
		{
			get { return (Brush)GetValue(HoverForegroundProperty); }
			set { SetValue(HoverForegroundProperty, value); }
		}

		public Brush PressedBackground
		{
			get { return (Brush)GetValue(PressedBackgroundProperty); }
			set { SetValue(PressedBackgroundProperty, value); }
		}

		public Brush PressedForeground
		{
			get { return (Brush)GetValue(PressedForegroundProperty); }
			set { SetValue(PressedForegroundProperty, value); }
		}

		public Brush DisabledBackground
		{
			get { return (Brush)GetValue(DisabledBackgroundProperty); }
			set { SetValue(DisabledBackgroundProperty, value); }
		}

		public Brush DisabledForeground
		{
			get { return (Brush)GetValue(DisabledForegroundProperty); }
			set { SetValue(DisabledForegroundProperty, value); }
		}

		public Geometry Data
		{
			get { return (Geometry)GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}

		public Brush Fill
		{
			get { return (Brush)GetValue(FillProperty); }
			set { SetValue(FillProperty, value); }
		}

		public double StrokeThickness
		{
			get { return (double)GetValue(StrokeThicknessProperty); }
			set { SetValue(StrokeThicknessProperty, value); }
		}
	}
}
