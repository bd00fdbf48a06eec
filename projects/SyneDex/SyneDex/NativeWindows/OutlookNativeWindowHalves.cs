using System;
using ManagedOffice;
using MelmeFen.Utils;

namespace SyneDex
{
    // The fields of the partial overlay windows.
    internal abstract partial class OutlookNativeWindowBase
    {
        private readonly ManagedDocument _document;
    }

    internal partial class OutlookInlineNativeWindow
    {
        private readonly ManagedObjects.ManagedExplorer _explorer;
        private readonly IntPtr _hwnd;
    }

    internal partial class OutlookNativeWindow
    {
        private readonly ManagedObjects.ManagedInspector _inspector;
        private readonly IntPtr _hwnd;
    }

    // The window-handle extensions OutlookNativeWindowBase calls, over WindowsApi.
    internal static class WindowHandleExtensions
    {
        public static IntPtr FindChildWindowByClassName(this IntPtr hwndParent, string className, bool findVisibleOnly)
            => WindowsApi.FindChildWindowByClassName(hwndParent, className, findVisibleOnly);

        public static IntPtr FindVerticalScrollbar(this IntPtr hwndParent) => WindowsApi.FindVerticalScrollbar(hwndParent);

        public static IntPtr FindHorizontalScrollbar(this IntPtr hwndParent) => WindowsApi.FindHorizontalScrollbar(hwndParent);
    }
}
