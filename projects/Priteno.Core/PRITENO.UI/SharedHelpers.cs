using System;
using System.Windows;
using System.Windows.Interop;
using Windows.Win32;

namespace PRITENO.UI
{
	public static class SharedHelpers
	{
		/// <summary>Keeps the window from being activated when it is clicked (answers WM_MOUSEACTIVATE with MA_NOACTIVATE).</summary>
		public static void DisableActivationOnClick(Window window)
		{
			window.SourceInitialized += (sender, e) =>
			{
				HwndSource.FromHwnd(new WindowInteropHelper(window).Handle)?.AddHook(NoActivateHook);
			};
		}

		/// <summary>The element's bounds on the screen, in device pixels.</summary>
		public static Rect GetBoundsInScreenCoordinates(FrameworkElement element)
		{
			var topLeft = element.PointToScreen(new Point(0, 0));
			var bottomRight = element.PointToScreen(new Point(element.ActualWidth, element.ActualHeight));
			return new Rect(topLeft, bottomRight);
		}

		private static IntPtr NoActivateHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if(msg == PInvoke.WM_MOUSEACTIVATE)
			{
				handled = true;
				return new IntPtr(PInvoke.MA_NOACTIVATE);
			}
			return IntPtr.Zero;
		}
	}
}
