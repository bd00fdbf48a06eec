/*
 * Maps the native hypertext interface, which extends the text interface, so the hyperlink members
 * sit after every inherited text slot in the vtable.
 */
namespace IAccessible2Lib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// IID: {6B4F8BBF-F1F2-418A-B35E-A195BC4103B9}
    [ComImport]
    [Guid("6B4F8BBF-F1F2-418A-B35E-A195BC4103B9")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAccessibleHypertext : IAccessibleText
    {
        [DispId(1610743808)]
        int nHyperlinks { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The native interface pointer comes back wrapped as the managed hyperlink interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAccessibleHyperlink get_hyperlink([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_hyperlinkIndex([In] int charIndex);
    }
}
