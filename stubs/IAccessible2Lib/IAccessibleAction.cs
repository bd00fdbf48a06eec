// Stand-in for the IAccessible2 type library's interop (IAccessible2Lib): the two interfaces that Priteno.Core's IA2
// interop derives from or calls. Declared as the IAccessible2 IDL lays them out, methods in vtable order
// up to the last one the code calls (it calls none of IAccessibleAction's).
namespace IAccessible2Lib
{
    using System.Runtime.InteropServices;

    /// IID: {B70D9F59-3B5A-4DBA-AB9E-22012F607DF5}
    [ComImport]
    [Guid("B70D9F59-3B5A-4DBA-AB9E-22012F607DF5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAccessibleAction
    {
    }

    /// IID: {A59AA09A-7011-4B65-939D-32B1FB5547E3}
    [ComImport]
    [Guid("A59AA09A-7011-4B65-939D-32B1FB5547E3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAccessibleEditableText
    {
        void copyText([In] int startOffset, [In] int endOffset);

        void deleteText([In] int startOffset, [In] int endOffset);

        void insertText([In] int offset, [In, MarshalAs(UnmanagedType.BStr)] ref string text);

        void cutText([In] int startOffset, [In] int endOffset);

        void pasteText([In] int offset);

        void replaceText([In] int startOffset, [In] int endOffset, [In, MarshalAs(UnmanagedType.BStr)] ref string text);
    }
}
