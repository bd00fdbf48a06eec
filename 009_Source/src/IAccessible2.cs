/*
 * Declares IAccessible2 enumerations for states, scroll types, coordinate types and text
 * boundaries as type-equivalent local copies, so their integer values must match the COM type
 * library.
 */
using System.Runtime.InteropServices;

namespace IAccessible2Lib
{
    /// <summary>
    /// TypeIdentifier pairs the type library identifier with the full type name, so the runtime
    /// treats this copy as equal to the same enum declared in another assembly; each state is its
    /// own bit, so a set of states is a bitwise OR, e.g. EDITABLE with MULTI_LINE gives 0x0208.
    /// </summary>
    [TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2States")]
    public enum IA2States : int
    {
        IA2_STATE_ACTIVE = 0x0001,
        IA2_STATE_ARMED = 0x0002,
        IA2_STATE_DEFUNCT = 0x0004,
        IA2_STATE_EDITABLE = 0x0008,
        IA2_STATE_HORIZONTAL = 0x0010,
        IA2_STATE_ICONIFIED = 0x0020,
        IA2_STATE_INVALID_ENTRY = 0x0040,
        IA2_STATE_MANAGES_DESCENDANTS = 0x0080,
        IA2_STATE_MODAL = 0x0100,
        IA2_STATE_MULTI_LINE = 0x0200,
        IA2_STATE_OPAQUE = 0x0400,
        IA2_STATE_REQUIRED = 0x0800,
        IA2_STATE_SELECTABLE_TEXT = 0x1000,
        IA2_STATE_SINGLE_LINE = 0x2000,
        IA2_STATE_STALE = 0x4000,
        IA2_STATE_SUPPORTS_AUTOCOMPLETION = 0x8000,
        IA2_STATE_TRANSIENT = 0x10000,
        IA2_STATE_VERTICAL = 0x20000,
        IA2_STATE_CHECKABLE = 0x40000,
        IA2_STATE_PINNED = 0x80000,
    }

    /// <summary>
    /// Members are numbered from zero in declaration order, so reordering them changes the values
    /// passed across COM.
    /// </summary>
    [TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2ScrollType")]
    public enum IA2ScrollType : int
    {
        IA2_SCROLL_TYPE_TOP_LEFT,
        IA2_SCROLL_TYPE_BOTTOM_RIGHT,
        IA2_SCROLL_TYPE_TOP_EDGE,
        IA2_SCROLL_TYPE_BOTTOM_EDGE,
        IA2_SCROLL_TYPE_LEFT_EDGE,
        IA2_SCROLL_TYPE_RIGHT_EDGE,
        IA2_SCROLL_TYPE_ANYWHERE,
    }

    [TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2CoordinateType")]
    public enum IA2CoordinateType : int
    {
        IA2_COORDTYPE_SCREEN_RELATIVE,
        IA2_COORDTYPE_PARENT_RELATIVE,
    }

    [TypeIdentifier("CE3F726E-D1D3-44FE-B995-FF1DB3B48B2B", "IAccessible2Lib.IA2TextBoundaryType")]
    public enum IA2TextBoundaryType : int
    {
        IA2_TEXT_BOUNDARY_CHAR,
        IA2_TEXT_BOUNDARY_WORD,
        IA2_TEXT_BOUNDARY_SENTENCE,
        IA2_TEXT_BOUNDARY_PARAGRAPH,
        IA2_TEXT_BOUNDARY_LINE,
        IA2_TEXT_BOUNDARY_ALL,
    }
}
