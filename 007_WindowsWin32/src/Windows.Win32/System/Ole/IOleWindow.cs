using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Ole
{
    [ComImport()]
    [Guid("00000114-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public interface IOleWindow
    {
        unsafe void GetWindow(HWND* phwnd);
        void ContextSensitiveHelp(BOOL fEnterMode);
    }
}
