/*
 * Declares the Word interop enum for which end of a range to collapse to, with attributes that
 * match the embedded COM type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word;

[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdCollapseDirection")]
[Guid("2DEF3465-D4C4-369B-B91E-68C9711F3A6C")]
public enum WdCollapseDirection
{
	wdCollapseStart = 1,
	wdCollapseEnd = 0
}
