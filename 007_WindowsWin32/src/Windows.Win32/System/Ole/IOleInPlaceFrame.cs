using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32.System.Ole
{
    [ComImport()]
    [Guid("00000116-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public interface IOleInPlaceFrame : IOleWindow, IOleInPlaceUIWindow
    {
        unsafe void GetWindow(HWND* phwnd);
        void ContextSensitiveHelp(BOOL fEnterMode);
        unsafe void GetBorder(RECT* lprectBorder);
        unsafe void RequestBorderSpace(RECT* pborderwidths);
        unsafe void SetBorderSpace(RECT* pborderwidths);
        void SetActiveObject(IOleInPlaceActiveObject pActiveObject, PCWSTR pszObjName);
        unsafe void InsertMenus(HMENU hmenuShared, OleMenuGroupWidths* lpMenuWidths);
        void SetMenu(HMENU hmenuShared, IntPtr holemenu, HWND hwndActiveObject);
        void RemoveMenus(HMENU hmenuShared);
        void SetStatusText(PCWSTR pszStatusText);
        void EnableModeless(BOOL fEnable);
        unsafe void TranslateAccelerator(MSG* lpmsg, ushort wID);
    }
}
