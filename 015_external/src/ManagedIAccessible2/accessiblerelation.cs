/*
 * Describes one native relation as a vtable-bound COM interface: its type name, how many targets
 * it has, and each target by index, called through slots in declaration order.
 */
namespace IAccessible2Lib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// IID: {7CDF86EE-C3DA-496A-BDA4-281B336E1FDC}
    [ComImport]
    [Guid("7CDF86EE-C3DA-496A-BDA4-281B336E1FDC")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAccessibleRelation
    {
        [DispId(1610678272)]
        string relationType { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1610678274)]
        int nTargets { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Targets arrive as plain IUnknown objects, so cast each one to the interface you need
        /// before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object get_target([In] int targetIndex);
    }
}
