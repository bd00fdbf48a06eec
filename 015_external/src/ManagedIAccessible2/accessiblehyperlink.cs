/*
 * Exposes a native hyperlink's index range to managed code as a vtable-bound COM interface, with
 * its two getters placed after the inherited action slots.
 */
namespace IAccessible2Lib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// IID: {01C20F2B-3DD2-400F-949F-AD00BDAB1D41}
    [ComImport]
    [Guid("01C20F2B-3DD2-400F-949F-AD00BDAB1D41")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAccessibleHyperlink : IAccessibleAction
    {
        /// <summary>
        /// Slot order matters, so keep startIndex before endIndex.
        /// </summary>
        [DispId(1610743810)]
        int startIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1610743811)]
        int endIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
