using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace PRITENO.UI
{
	/// <summary>A border that casts a shadow; <see cref="ShadowPaddingProperty"/> is the room the shadow takes around it.</summary>
	public class ShadowBorder : Border
	{
		public static readonly DependencyProperty ShadowPaddingProperty =
			DependencyProperty.Register("ShadowPadding", typeof(Thickness), typeof(ShadowBorder), new FrameworkPropertyMetadata(new Thickness(8), FrameworkPropertyMetadataOptions.AffectsParentMeasure));

		public ShadowBorder()
		{
			Effect = new DropShadowEffect { BlurRadius = 8, ShadowDepth = 0, Opacity = 0.3 };
		}
	}
}
