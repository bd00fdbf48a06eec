// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here).
using global::System.CodeDom.Compiler;
using global::System.Diagnostics;
using global::System.Runtime.InteropServices;

namespace Windows.Win32.Graphics.Gdi
{
	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct HMONITOR : global::System.IEquatable<HMONITOR>
	{
		public readonly nint Value;

		public static bool operator ==(HMONITOR left, HMONITOR right) => left.Value == right.Value;

		public static bool operator !=(HMONITOR left, HMONITOR right) => !(left == right);

		public bool Equals(HMONITOR other) => this.Value == other.Value;

		public override bool Equals(object obj) => obj is HMONITOR other && this.Equals(other);

		public override int GetHashCode() => this.Value.GetHashCode();
	}

	/// <summary>MONITORINFO (GetMonitorInfo).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct MONITORINFO
	{
		public uint cbSize;

		public global::Windows.Win32.Foundation.RECT rcMonitor;

		public global::Windows.Win32.Foundation.RECT rcWork;

		public uint dwFlags;
	}

	/// <summary>MONITOR_FROM_FLAGS (MonitorFromPoint/Rect/Window).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum MONITOR_FROM_FLAGS : uint
	{
		MONITOR_DEFAULTTONEAREST = 0x00000002,
	}

	/// <summary>GET_DEVICE_CAPS_INDEX (GetDeviceCaps).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum GET_DEVICE_CAPS_INDEX : uint
	{
		HORZRES = 8,
		VERTRES = 10,
		DESKTOPVERTRES = 117,
		DESKTOPHORZRES = 118,
	}
}

namespace Windows.Win32.Graphics.Dwm
{
	/// <summary>DWMWINDOWATTRIBUTE (DwmGetWindowAttribute).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum DWMWINDOWATTRIBUTE
	{
		DWMWA_EXTENDED_FRAME_BOUNDS = 9,
	}
}
