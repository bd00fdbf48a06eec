/*
 * Wraps an IAccessible2 window, resolving its native handle and owning UI thread once at
 * construction. It reports the window as active only when Win32 focus on that thread and the
 * accessible Focused state agree.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Accessibility;
using System.Drawing;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

#nullable enable

namespace IA2Text
{
    public partial class IA2Window : IA2Object, IWindow
    {
        internal IA2Window(Accessible2 editor, IA2Application application) : base(true)
        {
            Accessible = editor;
            Application = application;
            Hwnd = (HWND)Accessible.WindowHandle;
            // The thread id is cached because IsHwndFocused queries that thread's GUI info on
            // every check.
            ThreadId = PInvoke.GetWindowThreadProcessId(Hwnd, out _);
        }

        internal Accessible2 Accessible { get; }

        public override IA2Application Application { get; }

        protected HWND Hwnd { get; }

        protected uint ThreadId { get; }

        #region Properties

        [IA2Operation]
        public bool Active => GetActive();

        [IA2Operation]
        public Rectangle Bounds => Accessible.GetLocation();

        #endregion

        #region IWindow

        IApplication IWindow.Application => Application;

        #endregion

        protected bool IsHwndFocused
        {
            get
            {
                HWND hwnd = Hwnd;
                // cbSize must hold the structure size before GetGUIThreadInfo is called.
                GUITHREADINFO txi = new()
                {
                    cbSize = (uint)Marshal.SizeOf<GUITHREADINFO>()
                };
                // Focused means the thread's focus is this window or one of its descendants. A
                // failed GetGUIThreadInfo call yields false.
                return PInvoke.GetGUIThreadInfo(ThreadId, ref txi)
                    && (txi.hwndFocus == hwnd
                        || PInvoke.IsChild(hwnd, txi.hwndFocus));
            }
        }

        protected virtual bool GetActive() => 
            IsHwndFocused && ((Accessible)Accessible).HasState(AccessibleStates.Focused);

    }
}
