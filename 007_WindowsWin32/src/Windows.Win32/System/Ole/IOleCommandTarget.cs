using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Windows.Win32.System.Ole
{
    [ComImport()]
    [Guid("B722BCCB-4E68-101B-A2BC-00AA00404770")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public interface IOleCommandTarget
    {
        unsafe void QueryStatus(Guid* pguidCmdGroup, uint cCmds, OLECMD* prgCmds, OLECMDTEXT* pCmdText);
        unsafe void Exec(Guid* pguidCmdGroup, uint nCmdID, uint nCmdexecopt, [MarshalAs(UnmanagedType.Struct), In()] in object pvaIn, [Out()] [In()] [MarshalAs(UnmanagedType.Struct)] ref object pvaOut);
    }
}
