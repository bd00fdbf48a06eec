/*
 * An abstract base for non-focusable icon controls. When InheritsForeground is set, the icon binds
 * its Foreground to its visual parent's TextElement.Foreground each time it is reparented, so the
 * icon takes the colour of the element it sits inside.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace PRITENO.UI
{
	public abstract class IconBase : Control
	{
		public static readonly DependencyProperty InheritsForegroundProperty =
			DependencyProperty.Register("InheritsForeground", typeof(bool), typeof(IconBase));

		static IconBase()
		{
			// Icons never take keyboard focus by default; derived types inherit this.
			FocusableProperty.OverrideMetadata(typeof(IconBase), new FrameworkPropertyMetadata(false));
		}

		protected IconBase()
		{
		}

		public bool InheritsForeground
		{
			get { return (bool)GetValue(InheritsForegroundProperty); }
			set { SetValue(InheritsForegroundProperty, value); }
		}

		protected override void OnVisualParentChanged(DependencyObject oldParent)
		{
			base.OnVisualParentChanged(oldParent);

			// The flag is only read on reparenting, so changing it on an already-placed icon does
			// not bind or unbind until the next parent change.
			if(InheritsForeground)
			{
				if(oldParent != null)
				{
					// This removes the earlier binding, or any local Foreground, before attaching
					// to the new parent.
					ClearValue(ForegroundProperty);
				}

				var newParent = VisualParent;
				if(newParent != null)
				{
					var binding = new Binding
								  {
									  Path   = new PropertyPath(TextElement.ForegroundProperty),
									  Source = newParent
								  };
					SetBinding(ForegroundProperty, binding);
				}
			}
		}
	}
}
