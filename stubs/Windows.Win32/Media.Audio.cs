// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here).
using global::System.CodeDom.Compiler;
using global::System.Runtime.InteropServices;
using global::Windows.Win32.System.Com;

namespace Windows.Win32.Media.Audio
{
	/// <summary>IMessageFilter (objidl.h; the CsWin32 metadata of 0.2.46 files it under Media.Audio). Its methods return DWORD, not HRESULT.</summary>
	[ComImport]
	[Guid("00000016-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IMessageFilter
	{
		[PreserveSig]
		uint HandleInComingCall(uint dwCallType, global::Windows.Win32.Media.HTASK htaskCaller, uint dwTickCount, [Optional] in INTERFACEINFO lpInterfaceInfo);

		[PreserveSig]
		uint RetryRejectedCall(global::Windows.Win32.Media.HTASK htaskCallee, uint dwTickCount, uint dwRejectType);

		[PreserveSig]
		uint MessagePending(global::Windows.Win32.Media.HTASK htaskCallee, uint dwTickCount, uint dwPendingType);
	}
}
