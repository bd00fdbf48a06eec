using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.SystemServices;

namespace Windows.Win32.System.Ole
{
    [ComImport()]
    [Guid("00000122-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public interface IDropTarget
    {
        unsafe void DragEnter(IDataObject pDataObj, MODIFIERKEYS_FLAGS grfKeyState, POINTL pt, uint* pdwEffect);
        unsafe void DragOver(MODIFIERKEYS_FLAGS grfKeyState, POINTL pt, uint* pdwEffect);
        void DragLeave();
        unsafe void Drop(IDataObject pDataObj, MODIFIERKEYS_FLAGS grfKeyState, POINTL pt, uint* pdwEffect);
    }
}
