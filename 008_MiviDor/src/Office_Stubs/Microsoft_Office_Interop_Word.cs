/*
 * Declares local copies of three Word enumerations. Their TypeIdentifier attributes tie each one,
 * by type-library GUID and full name, to the matching Word interop type, so the runtime treats
 * them as that type.
 */
namespace Microsoft.Office.Interop.Word {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;

	[Guid("AF00A39F-BCAC-333A-9A95-32724B7057C3"), TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdFindWrap"), CompilerGenerated]
	public enum WdFindWrap {
		wdFindStop,  // 0
		wdFindContinue,  // 1
		wdFindAsk  // 2
	}

	/// <summary>
	/// Specifies the direction in which to move the selection.
	/// </summary>
	[Guid("A1D2A478-67C7-3491-9E7E-64C6E8D43738"), TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdGoToDirection"), CompilerGenerated]
	public enum WdGoToDirection {
		/// <summary>
		/// wdGoToAbsolute equals wdGoToFirst (1), and wdGoToNext equals wdGoToRelative (2), so each
		/// pair is a single value to Word.
		/// </summary>
		wdGoToAbsolute = wdGoToFirst,  // 1
		wdGoToFirst = 1,
		/// <summary>
		/// wdGoToLast is the only negative member.
		/// </summary>
		wdGoToLast = -1,  // -1
		wdGoToNext = wdGoToRelative,  // 2
		wdGoToRelative = 2,
		wdGoToPrevious = 3  // 3
	}

	/// <summary>
	/// Specifies the Microsoft Word window state.
	/// </summary>
	[Guid("458C4ACC-B973-3A1A-8E72-F3361D5D9F55"), TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdWindowState"), CompilerGenerated]
	public enum WdWindowState {
		wdWindowStateNormal,  // 0
		wdWindowStateMaximize,  // 1
		wdWindowStateMinimize  // 2
	}
}
