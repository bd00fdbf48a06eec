/*
 * An icon control that exposes a Symbol for its default style, keyed by Icon, to draw.
 */
using System.Windows;

namespace PRITENO.UI
{
	public class Icon : IconBase
	{
		public static readonly DependencyProperty SymbolProperty =
			DependencyProperty.Register("Symbol", typeof(Symbol), typeof(Icon));

		static Icon()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Icon), new FrameworkPropertyMetadata(typeof(Icon)));
		}

		public Symbol Symbol
		{
			get { return (Symbol)GetValue(SymbolProperty); }
			set { SetValue(SymbolProperty, value); }
		}
	}
}
