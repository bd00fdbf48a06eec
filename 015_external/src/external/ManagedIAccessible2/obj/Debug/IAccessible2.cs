/*
 * Declares the COM interop types the wrappers call: the IAccessible2 enums, the text segment
 * struct, and the application, IAccessible2 and IAccessible2_2 interfaces. The TypeIdentifier
 * attributes mark them for type equivalence, so the runtime treats them as the same types as
 * matching declarations elsewhere with the same identity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IAccessible2Lib;

[TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2CoordinateType")]
public enum IA2CoordinateType
{
    /// <summary>
    /// Numbered from 0 in declaration order, so screen-relative is 0 and parent-relative is 1.
    /// </summary>
    IA2_COORDTYPE_SCREEN_RELATIVE,
    IA2_COORDTYPE_PARENT_RELATIVE
}

[TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2ScrollType")]
public enum IA2ScrollType
{
    IA2_SCROLL_TYPE_TOP_LEFT,
    IA2_SCROLL_TYPE_BOTTOM_RIGHT,
    IA2_SCROLL_TYPE_TOP_EDGE,
    IA2_SCROLL_TYPE_BOTTOM_EDGE,
    IA2_SCROLL_TYPE_LEFT_EDGE,
    IA2_SCROLL_TYPE_RIGHT_EDGE,
    IA2_SCROLL_TYPE_ANYWHERE
}

[TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2States")]
public enum IA2States
{
    /// <summary>
    /// Each member is a single bit, so the int from Accessible2.States can hold several at once;
    /// editable plus multi-line is 0x8 | 0x200 = 0x208.
    /// </summary>
    IA2_STATE_ACTIVE = 0x1,
    IA2_STATE_ARMED = 0x2,
    IA2_STATE_DEFUNCT = 0x4,
    IA2_STATE_EDITABLE = 0x8,
    IA2_STATE_HORIZONTAL = 0x10,
    IA2_STATE_ICONIFIED = 0x20,
    IA2_STATE_INVALID_ENTRY = 0x40,
    IA2_STATE_MANAGES_DESCENDANTS = 0x80,
    IA2_STATE_MODAL = 0x100,
    IA2_STATE_MULTI_LINE = 0x200,
    IA2_STATE_OPAQUE = 0x400,
    IA2_STATE_REQUIRED = 0x800,
    IA2_STATE_SELECTABLE_TEXT = 0x1000,
    IA2_STATE_SINGLE_LINE = 0x2000,
    IA2_STATE_STALE = 0x4000,
    IA2_STATE_SUPPORTS_AUTOCOMPLETION = 0x8000,
    IA2_STATE_TRANSIENT = 0x10000,
    IA2_STATE_VERTICAL = 0x20000,
    IA2_STATE_CHECKABLE = 0x40000,
    IA2_STATE_PINNED = 0x80000
}

[TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2TextBoundaryType")]
public enum IA2TextBoundaryType
{
    /// <summary>
    /// Numbered 0 through 5 in declaration order; AccessibleText's text-at, before and after offset
    /// methods send these values as the boundary.
    /// </summary>
    IA2_TEXT_BOUNDARY_CHAR,
    IA2_TEXT_BOUNDARY_WORD,
    IA2_TEXT_BOUNDARY_SENTENCE,
    IA2_TEXT_BOUNDARY_PARAGRAPH,
    IA2_TEXT_BOUNDARY_LINE,
    IA2_TEXT_BOUNDARY_ALL
}

/// <summary>
/// Laid out sequentially with 4-byte packing. The text field is marshaled as a BSTR, and start and
/// end hold the offsets reported by AccessibleText's OldText and NewText.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
[TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2TextSegment")]
public struct IA2TextSegment
{
    [MarshalAs(UnmanagedType.BStr)]
    public string text;
    public int start;
    public int end;
}

/// <summary>
/// Declared as IUnknown-based, so calls go through the vtable rather than IDispatch, and the DispId
/// attributes don't select the member.
/// </summary>
[ComImport]
[TypeIdentifier]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("D49DED83-5B25-43F4-9B95-93B44595979E")]
public interface IAccessibleApplication
{
    [DispId(0x60010000)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string appName
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }
    [DispId(0x60010001)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string appVersion
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }
    [DispId(0x60010002)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string toolkitName
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }
    [DispId(0x60010003)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string toolkitVersion
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }
}

[ComImport]
[TypeIdentifier]
[Guid("E89F726E-C4F4-4C19-BB19-B647D7FA8478")]
public interface IAccessible2 : Accessibility.IAccessible
{
    /// <summary>
    /// Redeclares accParent under the IAccessible dispatch id with the result marshaled as
    /// IDispatch; Accessible2.Parent reads this version.
    /// </summary>
    [DispId(-5000)]
    object accParent
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
    }

    [DispId(0x60030000)]
    int nRelations
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IAccessibleRelation get_relation([In] int relationIndex);

    [MethodImpl(MethodImplOptions.InternalCall)]
    int role();

    [DispId(0x60030007)]
    int states
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    [DispId(0x6003000D)]
    int uniqueID
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// The handle is read as a pointer-sized IntPtr, and Accessible2.WindowHandle caches it after
    /// the first read.
    /// </summary>
    [DispId(0x6003000E)]
    IntPtr windowHandle
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    [DispId(0x6003000F)]
    int indexInParent
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    [DispId(0x60030011)]
    string attributes
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }
}

[ComImport]
[Guid("6C9430E9-299D-4E6F-BD01-A82A1E88D3FF")]
[TypeIdentifier]
public interface IAccessible2_2 : IAccessible2, Accessibility.IAccessible
{
    /// <summary>
    /// The int result is the caret offset, and the out object, marshaled as IUnknown, is the
    /// accessible holding the caret; Accessible2.GetAccessibleWithCaret casts it to IAccessible2.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    int get_accessibleWithCaret([MarshalAs(UnmanagedType.IUnknown)] out object accessible);
}
