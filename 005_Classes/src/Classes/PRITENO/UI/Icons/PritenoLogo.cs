/*
 * An icon control for the logo, whose Type picks which variant the default style draws.
 */
using System.Windows;

namespace PRITENO.UI
{
	public class PritenoLogo : IconBase
	{
		/// <summary>
		/// The Size24 variant is used unless Type is set.
		/// </summary>
		public static readonly DependencyProperty TypeProperty =
			DependencyProperty.Register("Type", typeof(PritenoLogoType), typeof(PritenoLogo), new PropertyMetadata(PritenoLogoType.Size24));

		static PritenoLogo()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(PritenoLogo), new FrameworkPropertyMetadata(typeof(PritenoLogo)));
		}

		public PritenoLogoType Type
		{
			get { return (PritenoLogoType)GetValue(TypeProperty); }
			set { SetValue(TypeProperty, value); }
		}
	}
}
