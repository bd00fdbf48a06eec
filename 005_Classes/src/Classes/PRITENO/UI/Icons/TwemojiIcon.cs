/*
 * A control that exposes a Twemoji value for its default style, keyed by TwemojiIcon, to render.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
	public class TwemojiIcon : Control
	{
		/// <summary>
		/// There is no metadata, so the value starts at its type's default.
		/// </summary>
		public static readonly DependencyProperty TwemojiProperty =
			DependencyProperty.Register("Twemoji", typeof(Twemoji), typeof(TwemojiIcon));

		static TwemojiIcon()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TwemojiIcon), new FrameworkPropertyMetadata(typeof(TwemojiIcon)));
		}

		public Twemoji Twemoji
		{
			get { return (Twemoji)GetValue(TwemojiProperty); }
			set { SetValue(TwemojiProperty, value); }
		}
	}
}
