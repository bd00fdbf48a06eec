/*
 * An icon control whose only added setting is an arrow direction, rendered by the default style
 * keyed by Arrow.
 */
using System.Windows;

namespace PRITENO.UI
{
	public class Arrow : IconBase
	{
		/// <summary>
		/// Null metadata, so the direction starts at its type's default value.
		/// </summary>
		public static readonly DependencyProperty DirectionProperty =
			DependencyProperty.Register("Direction", typeof(ArrowDirection), typeof(Arrow), null);

		static Arrow()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Arrow), new FrameworkPropertyMetadata(typeof(Arrow)));
		}

		public ArrowDirection Direction
		{
			get { return (ArrowDirection)GetValue(DirectionProperty); }
			set { SetValue(DirectionProperty, value); }
		}
	}
}
