// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here).
using global::System.CodeDom.Compiler;
using global::System.Runtime.InteropServices;
using global::Windows.Win32.Foundation;

namespace Windows.Win32.UI.Accessibility
{
	/// <summary>WINEVENTPROC, the SetWinEventHook callback.</summary>
	[UnmanagedFunctionPointer(CallingConvention.Winapi)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public delegate void WINEVENTPROC(HWINEVENTHOOK hWinEventHook, uint @event, HWND hwnd, int idObject, int idChild, uint idEventThread, uint dwmsEventTime);
}

namespace Windows.Win32.UI.HiDpi
{
	/// <summary>MONITOR_DPI_TYPE (GetDpiForMonitor).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum MONITOR_DPI_TYPE
	{
		MDT_EFFECTIVE_DPI = 0,
		MDT_RAW_DPI = 2,
	}
}

namespace Windows.Win32.UI.Shell
{
	/// <summary>SUBCLASSPROC, the SetWindowSubclass callback.</summary>
	[UnmanagedFunctionPointer(CallingConvention.Winapi)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public delegate LRESULT SUBCLASSPROC(HWND hWnd, uint uMsg, WPARAM wParam, LPARAM lParam, nuint uIdSubclass, nuint dwRefData);
}

namespace Windows.Win32.UI.Input.KeyboardAndMouse
{
	/// <summary>INPUT_TYPE (INPUT.type).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum INPUT_TYPE : uint
	{
		INPUT_MOUSE = 0,
		INPUT_KEYBOARD = 1,
		INPUT_HARDWARE = 2,
	}

	/// <summary>MOUSEINPUT.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct MOUSEINPUT
	{
		public int dx;

		public int dy;

		public uint mouseData;

		public MOUSE_EVENT_FLAGS dwFlags;

		public uint time;

		public nuint dwExtraInfo;
	}

	/// <summary>KEYBDINPUT.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct KEYBDINPUT
	{
		/// <summary>The virtual-key code (VIRTUAL_KEY, a WORD).</summary>
		public ushort wVk;

		public ushort wScan;

		/// <summary>KEYBD_EVENT_FLAGS (a DWORD).</summary>
		public uint dwFlags;

		public uint time;

		public nuint dwExtraInfo;
	}

	/// <summary>HARDWAREINPUT.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct HARDWAREINPUT
	{
		public uint uMsg;

		public ushort wParamL;

		public ushort wParamH;
	}

	/// <summary>HOT_KEY_MODIFIERS (RegisterHotKey).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum HOT_KEY_MODIFIERS : uint
	{
		MOD_ALT = 0x00000001,
		MOD_SHIFT = 0x00000004,
		MOD_NOREPEAT = 0x00004000,
	}

	/// <summary>LASTINPUTINFO (GetLastInputInfo).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct LASTINPUTINFO
	{
		public uint cbSize;

		public uint dwTime;
	}
}

namespace Windows.Win32.UI.WindowsAndMessaging
{
	/// <summary>GET_ANCESTOR_FLAGS (GetAncestor).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum GET_ANCESTOR_FLAGS : uint
	{
		GA_ROOT = 2,
	}

	/// <summary>GUITHREADINFO_FLAGS (GUITHREADINFO.flags).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum GUITHREADINFO_FLAGS : uint
	{
	}

	/// <summary>KBDLLHOOKSTRUCT (the WH_KEYBOARD_LL hook's lParam).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct KBDLLHOOKSTRUCT
	{
		public uint vkCode;

		public uint scanCode;

		/// <summary>KBDLLHOOKSTRUCT_FLAGS (a DWORD).</summary>
		public uint flags;

		public uint time;

		public nuint dwExtraInfo;
	}

	/// <summary>MSG.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct MSG
	{
		public HWND hwnd;

		public uint message;

		public WPARAM wParam;

		public LPARAM lParam;

		public uint time;

		public global::System.Drawing.Point pt;
	}

	/// <summary>SCROLLBAR_CONSTANTS (GetScrollInfo's nBar).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum SCROLLBAR_CONSTANTS
	{
		SB_VERT = 1,
	}

	/// <summary>SCROLLINFO.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct SCROLLINFO
	{
		public uint cbSize;

		public SCROLLINFO_MASK fMask;

		public int nMin;

		public int nMax;

		public uint nPage;

		public int nPos;

		public int nTrackPos;
	}

	/// <summary>SCROLLINFO_MASK (SCROLLINFO.fMask).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum SCROLLINFO_MASK : uint
	{
		SIF_PAGE = 0x00000002,
		SIF_POS = 0x00000004,
	}

	/// <summary>SET_WINDOW_POS_FLAGS (SetWindowPos).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum SET_WINDOW_POS_FLAGS : uint
	{
		SWP_NOSIZE = 0x00000001,
		SWP_NOMOVE = 0x00000002,
		SWP_NOZORDER = 0x00000004,
		SWP_NOACTIVATE = 0x00000010,
		SWP_FRAMECHANGED = 0x00000020,
	}

	/// <summary>SYSTEM_METRICS_INDEX (GetSystemMetrics).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum SYSTEM_METRICS_INDEX
	{
		SM_CXFRAME = 32,
		SM_CYFRAME = 33,
		SM_CMONITORS = 80,
		SM_CXPADDEDBORDER = 92,
	}

	/// <summary>WINDOWS_HOOK_ID (SetWindowsHookEx).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum WINDOWS_HOOK_ID
	{
		WH_KEYBOARD_LL = 13,
	}

	/// <summary>WINDOW_DISPLAY_AFFINITY (SetWindowDisplayAffinity).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum WINDOW_DISPLAY_AFFINITY : uint
	{
		WDA_NONE = 0x00000000,
		WDA_EXCLUDEFROMCAPTURE = 0x00000011,
	}

	/// <summary>WINDOW_EX_STYLE (the GWL_EXSTYLE bits).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum WINDOW_EX_STYLE : uint
	{
		WS_EX_DLGMODALFRAME = 0x00000001,
		WS_EX_TRANSPARENT = 0x00000020,
	}

	/// <summary>WINDOW_STYLE (the GWL_STYLE bits).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum WINDOW_STYLE : uint
	{
		WS_OVERLAPPEDWINDOW = 0x00CF0000,
	}

	/// <summary>WINDOW_LONG_PTR_INDEX (Get/SetWindowLong(Ptr)).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum WINDOW_LONG_PTR_INDEX
	{
		GWL_EXSTYLE = -20,
		GWL_STYLE = -16,
		GWLP_HWNDPARENT = -8,
	}

	/// <summary>HOOKPROC, the SetWindowsHookEx callback.</summary>
	[UnmanagedFunctionPointer(CallingConvention.Winapi)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public delegate LRESULT HOOKPROC(int code, WPARAM wParam, LPARAM lParam);

	/// <summary>WNDENUMPROC, the EnumWindows/EnumChildWindows callback.</summary>
	[UnmanagedFunctionPointer(CallingConvention.Winapi)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public delegate BOOL WNDENUMPROC(HWND param0, LPARAM param1);
}
