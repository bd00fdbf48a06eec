/*
 * A Button that carries appearance properties for its theme template: a corner radius, a Symbol to
 * show, a size choice, and background and foreground brushes for the hover, pressed and disabled
 * states. It adds no behaviour to Button. The Symbol and Size values replace the raw geometry
 * approach, and the template decides how they render.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRITENO.UI
{
	public class IconButton2 : Button
	{
		/// <summary>
		/// There is no metadata, so the radius defaults to an all-zero CornerRadius.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(IconButton2));

		/// <summary>
		/// Null metadata means Symbol starts at the default value of its type.
		/// </summary>
		public static readonly DependencyProperty SymbolProperty =
			DependencyProperty.Register("Symbol", typeof(Symbol), typeof(IconButton2), null);
			
		/// <summary>
		/// Buttons are small unless Size is set.
		/// </summary>
		public static readonly DependencyProperty SizeProperty =
			DependencyProperty.Register("Size", typeof(IconButtonSize), typeof(IconButton2), new PropertyMetadata(IconButtonSize.Small));

		/// <summary>
		/// This and the following state brushes default to null; the template decides what a null
		/// brush means.
		/// </summary>
		public static readonly DependencyProperty HoverBackgroundProperty =
			DependencyProperty.Register("HoverBackground", typeof(Brush), typeof(IconButton2));

		public static readonly DependencyProperty HoverForegroundProperty =
			DependencyProperty.Register("HoverForeground", typeof(Brush), typeof(IconButton2));

		public static readonly DependencyProperty PressedBackgroundProperty =
			DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(IconButton2));

		public static readonly DependencyProperty PressedForegroundProperty =
			DependencyProperty.Register("PressedForeground", typeof(Brush), typeof(IconButton2));

		public static readonly DependencyProperty DisabledBackgroundProperty =
			DependencyProperty.Register("DisabledBackground", typeof(Brush), typeof(IconButton2));

		public static readonly DependencyProperty DisabledForegroundProperty =
			DependencyProperty.Register("DisabledForeground", typeof(Brush), typeof(IconButton2));

		static IconButton2()
		{
			// Makes the theme style keyed by IconButton2 apply instead of the base Button style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButton2), new FrameworkPropertyMetadata(typeof(IconButton2)));
		}
		
		public CornerRadius CornerRadius
		{
			get { return (CornerRadius)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}

		public Symbol Symbol
		{
			get { return (Symbol)GetValue(SymbolProperty); }
			set { SetValue(SymbolProperty, value); }
		}
		
		public IconButtonSize Size
		{
			get { return (IconButtonSize)GetValue(SizeProperty); }
			set { SetValue(SizeProperty, value); }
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
	}
}
