/*
 * Wraps the native text interface used to read text, offsets, selections and the caret position,
 * and to scroll substrings into view. Calls go through vtable slots in declaration order, so
 * members must not be reordered or removed. Except for get_caretOffset, every failing HRESULT is
 * turned into an exception by the interop layer.
 */
namespace IAccessible2Lib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// IID: {24FD2FFB-3AAD-4A08-8335-A3AD89C0FB4B}
    [ComImport]
    [Guid("24FD2FFB-3AAD-4A08-8335-A3AD89C0FB4B")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAccessibleText
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void addSelection([In] int startOffset, [In] int endOffset);
        /// <summary>
        /// PreserveSig keeps the HRESULT as the return value instead of throwing, so callers must
        /// check it before trusting offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig|MethodImplOptions.InternalCall)]
        [DispId(1610678274)]
        [return: MarshalAs(UnmanagedType.Error)]
        int get_caretOffset(out int offset);

        /// <param name="x">[out]</param>
        /// <param name="y">[out]</param>
        /// <param name="width">[out]</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_characterExtents([In] int offset, [In] IA2CoordinateType coordType, out int x, out int y, out int width);
        [DispId(1610678276)]
        int nSelections { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Without PreserveSig, the native method's final out parameter becomes the return value,
        /// so this int is the offset the native side writes last.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_selection([In] int selectionIndex, out int startOffset);
        /// <summary>
        /// The marshaller converts the native BSTR to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_text([In] int startOffset, [In] int endOffset);
        /// <summary>
        /// Each of the three boundary getters returns the text and writes its start and end offsets
        /// into the out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_textBeforeOffset([In] int offset, [In] IA2TextBoundaryType boundaryType, out int startOffset, out int endOffset);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_textAfterOffset([In] int offset, [In] IA2TextBoundaryType boundaryType, out int startOffset, out int endOffset);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_textAtOffset([In] int offset, [In] IA2TextBoundaryType boundaryType, out int startOffset, out int endOffset);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void removeSelection([In] int selectionIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setCaretOffset([In] int offset);
        /// <summary>
        /// Read as a property, but it still takes a vtable slot between setCaretOffset and
        /// scrollSubstringTo.
        /// </summary>
        [DispId(1610678286)]
        int nCharacters { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void scrollSubstringTo([In] int startIndex, [In] int endIndex, [In] IA2ScrollType scrollType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void scrollSubstringToPoint([In] int startIndex, [In] int endIndex, [In] IA2CoordinateType coordinateType, [In] int x, [In] int y);
        [DispId(1610678289)]
        IA2TextSegment newText { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(1610678290)]
        IA2TextSegment oldText { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
