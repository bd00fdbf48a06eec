/*
 * Turns off the missing-documentation warning and declares a minimal embedded Word Shading COM
 * interface that exposes only the background pattern color, through dispatch id 5.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Word
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, Guid("0002093A-0000-0000-C000-000000000046")]
	[CompilerGenerated]
	[TypeIdentifier]
	public interface Shading
	{
		[DispId(5)]
		WdColor BackgroundPatternColor
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(5)]
			get;
			// The setter marshals the color as an unsigned 32-bit value.
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.U4)]
			set;
		}
	}
}
