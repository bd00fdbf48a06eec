namespace Microsoft.Office.Interop.Word
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("000209B0-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Find
    {
        [DispId(11)]
        Font Font { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(22)]
        string Text { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(22)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(22)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }
}
