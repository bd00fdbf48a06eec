namespace Microsoft.Office.Interop.Word
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("00020940-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    public partial interface Comments : System.Collections.IEnumerable
    {
        [DispId(2)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] get; }
    }
}
