using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Ole
{
    [ComImport()]
    [Guid("00000115-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public interface IOleInPlaceUIWindow : IOleWindow
    {
        unsafe void GetWindow(HWND* phwnd);
        void ContextSensitiveHelp(BOOL fEnterMode);
        unsafe void GetBorder(RECT* lprectBorder);
        unsafe void RequestBorderSpace(RECT* pborderwidths);
        unsafe void SetBorderSpace(RECT* pborderwidths);
        void SetActiveObject(IOleInPlaceActiveObject pActiveObject, PCWSTR pszObjName);
    }
}
