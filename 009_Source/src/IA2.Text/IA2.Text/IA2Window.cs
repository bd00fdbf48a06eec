/*
 * Wraps an IAccessible2 editor object as a window that reports its screen bounds and whether it is
 * active. The window handle and its owning thread are read once at construction. Being active
 * needs both that the thread's keyboard focus sits on that handle or one of its children, and that
 * the accessible object itself has the Focused state.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System.Runtime.InteropServices;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace IA2Text
{
	public class IA2Window : IA2Object, IWindow
	{
		internal IA2Window(Accessible2 editor, IA2Application application)
			: base(enableInvalidateMembersOnInvalidate: true)
		{
			Accessible = editor;
			Application = application;
			Windows.Win32.Foundation.HWND hwnd = (Hwnd = (Windows.Win32.Foundation.HWND)editor.WindowHandle);
			// Only the thread id is kept; the process id output is discarded.
			ThreadId = Windows.Win32.PInvoke.GetWindowThreadProcessId((Windows.Win32.Foundation.HWND)hwnd, out var _);
		}

		internal Accessible2 Accessible { get; }

		public override IA2Application Application { get; }

		[IA2Operation]
		public bool Active
		{
			get
			{
				return GetActive();
			}
		}

		[IA2Operation]
		public System.Drawing.Rectangle Bounds
		{
			get
			{
				return Accessible.GetLocation();
			}
		}

		IApplication IWindow.Application => Application;

		protected HWND Hwnd { get; }

		protected uint ThreadId { get; }

		protected bool IsHwndFocused
		{
			get
			{
				Windows.Win32.Foundation.HWND hwnd = Hwnd;
				// cbSize must be set before the call or GetGUIThreadInfo fails, which here yields
				// false.
				GUITHREADINFO pgui = new GUITHREADINFO
				{
					cbSize = (uint)Marshal.SizeOf<GUITHREADINFO>()
				};
				if (Windows.Win32.PInvoke.GetGUIThreadInfo(ThreadId, ref pgui))
				{
					if (!(pgui.hwndFocus == (Windows.Win32.Foundation.HWND)hwnd))
					{
						return Windows.Win32.PInvoke.IsChild((Windows.Win32.Foundation.HWND)hwnd, pgui.hwndFocus);
					}
					return true;
				}
				return false;
			}
		}

		protected virtual bool GetActive()
		{
			if (!IsHwndFocused)
			{
				return false;
			}
			return ((ManagedIAccessible2.Accessible)Accessible).HasState(System.Windows.Forms.AccessibleStates.Focused);
		}
	}
}
