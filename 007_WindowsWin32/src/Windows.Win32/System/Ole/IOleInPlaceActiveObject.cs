using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32.System.Ole
{
    [ComImport()]
    [Guid("00000117-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public interface IOleInPlaceActiveObject : IOleWindow
    {
        unsafe void GetWindow(HWND* phwnd);
        void ContextSensitiveHelp(BOOL fEnterMode);
        unsafe void TranslateAccelerator([Optional()] MSG* lpmsg);
        void OnFrameWindowActivate(BOOL fActivate);
        void OnDocWindowActivate(BOOL fActivate);
        unsafe void ResizeBorder(RECT* prcBorder, IOleInPlaceUIWindow pUIWindow, BOOL fFrameWindow);
        void EnableModeless(BOOL fEnable);
    }
}
