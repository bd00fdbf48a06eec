// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here).
using global::System.CodeDom.Compiler;
using global::System.Runtime.InteropServices;
using global::Windows.Win32.Foundation;

namespace Windows.Win32.Networking.WinHttp
{
	/// <summary>WINHTTP_ACCESS_TYPE (WinHttpOpen, WINHTTP_PROXY_INFO).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum WINHTTP_ACCESS_TYPE : uint
	{
	}

	/// <summary>WINHTTP_AUTOPROXY_OPTIONS (winhttp.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct WINHTTP_AUTOPROXY_OPTIONS
	{
		public uint dwFlags;

		public uint dwAutoDetectFlags;

		public PCWSTR lpszAutoConfigUrl;

		public void* lpvReserved;

		public uint dwReserved;

		public BOOL fAutoLogonIfChallenged;
	}

	/// <summary>WINHTTP_PROXY_INFO (winhttp.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct WINHTTP_PROXY_INFO
	{
		public WINHTTP_ACCESS_TYPE dwAccessType;

		public PWSTR lpszProxy;

		public PWSTR lpszProxyBypass;
	}
}
