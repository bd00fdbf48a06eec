using System;
using System.Windows;

namespace PRITENO.UI
{
	public interface ILightDismissManager
	{
		event EventHandler<LightDismissEventArgs> LightDismiss;

		void RegisterElement(UIElement element);

		void UnregisterElement();
	}

	public class LightDismissEventArgs : EventArgs
	{
		public LightDismissEventArgs(UIElement element)
		{
			Element = element;
		}

		public UIElement Element { get; }
	}
}
