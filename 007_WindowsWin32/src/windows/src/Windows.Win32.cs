/*
 * Exposes Win32 functions and message and event constants to managed code through one stateless
 * static class. The extern declarations bind directly to native entry points in USER32, GDI32,
 * KERNEL32, OLEACC, COMCTL32, DWM, shell, WinHTTP, WinINet and ntdll. The overloads after them
 * adapt managed arguments to those pointer- and handle-based signatures: ref, out and in values
 * and spans are pinned with fixed and passed as pointers, strings are pinned so their
 * null-terminated characters reach the wide-character entry points, and SafeHandle arguments are
 * reference-counted for the length of the call. Raw handles returned for regions, processes and
 * hooks are wrapped in SafeHandle types so their release is tied to disposal. No field changes at
 * run time, so calls need no order beyond what the native API itself pairs, such as hook with
 * unhook, subclass with removal and attach with detach.
 */
namespace Windows.Win32;

/// <summary>
/// On .NET Framework this attribute skips the unmanaged-code permission stack walk on every call
/// into this class; newer runtimes ignore it.
/// </summary>
[global::System.Security.SuppressUnmanagedCodeSecurity]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
public static class PInvoke // Windows.Win32.PInvoke
{
	/// <summary>
	/// This is the only signed constant, because AccessibleObjectFromWindow takes its object id as
	/// an int, and an object id of -8 fits that parameter with no cast.
	/// </summary>
	public const int OBJID_CARET = -8;
	/// <summary>
	/// Capacity in characters, including the terminator, for a buffer passed to
	/// GetApplicationUserModelId, whose length argument is both the buffer size going in and the
	/// needed size coming out.
	/// </summary>
	public const uint APPLICATION_USER_MODEL_ID_MAX_LENGTH = 130u;
	/// <summary>
	/// Value passed with InternetSetOption to choose how WinINet treats cookie persistence.
	/// </summary>
	public const uint INTERNET_SUPPRESS_COOKIE_PERSIST = 3u;
	/// <summary>
	/// Used as the dwOption of InternetSetOption, usually with a null handle, a null buffer and a
	/// length of 0, because the option carries no data.
	/// </summary>
	public const uint INTERNET_OPTION_END_BROWSER_SESSION = 42u;
	public const uint INTERNET_OPTION_ALTER_IDENTITY = 80u;
	public const uint INTERNET_OPTION_SUPPRESS_BEHAVIOR = 81u;
	/// <summary>
	/// Returning MA_NOACTIVATE from a window procedure for this message lets a click reach the
	/// window without activating it.
	/// </summary>
	public const uint WM_MOUSEACTIVATE = 33u;
	public const uint MA_NOACTIVATE = 3u;
	/// <summary>
	/// The button messages below are window-message codes compared with the uMsg a subclass or
	/// window procedure receives. Each button has its own DOWN, UP and DBLCLK codes, for example
	/// 513, 514 and 515 for the left button.
	/// </summary>
	public const uint WM_LBUTTONUP = 514u;
	/// <summary>
	/// Sent to a scroll bar control with a SCROLLINFO pointer in lParam, which pairs with
	/// GetScrollInfo for reading the same structure back.
	/// </summary>
	public const uint SBM_SETSCROLLINFO = 233u;
	public const uint WM_SETFOCUS = 7u;
	public const uint WM_KILLFOCUS = 8u;
	/// <summary>
	/// Window procedures see this after SetWindowPos or any other move or resize completes, so it
	/// is a single place to react to a new size, position or z-order.
	/// </summary>
	public const uint WM_WINDOWPOSCHANGED = 71u;
	public const uint WM_PAINT = 15u;
	public const uint WM_KEYDOWN = 256u;
	/// <summary>
	/// The WINHTTP_ flags fill WINHTTP_AUTOPROXY_OPTIONS for WinHttpGetProxyForUrl. CONFIG_URL
	/// selects an explicit script URL, while the auto-detect types are separate bits that can be
	/// combined: DHCP | DNS_A is 1 | 2 = 3, which asks for both discovery methods.
	/// </summary>
	public const uint WINHTTP_AUTOPROXY_CONFIG_URL = 2u;
	public const uint WINHTTP_AUTO_DETECT_TYPE_DHCP = 1u;
	public const uint WINHTTP_AUTO_DETECT_TYPE_DNS_A = 2u;
	public const uint WM_CHAR = 258u;
	/// <summary>
	/// Hook procedures act only when nCode equals this value and otherwise hand the call to
	/// CallNextHookEx unchanged.
	/// </summary>
	public const uint HC_ACTION = 0u;
	/// <summary>
	/// SetWinEventHook takes an inclusive eventMin..eventMax range. Scrolling start and end are
	/// adjacent (18 and 19), so one hook registered with that range receives both events and no
	/// other event.
	/// </summary>
	public const uint EVENT_SYSTEM_SCROLLINGSTART = 18u;
	public const uint EVENT_SYSTEM_SCROLLINGEND = 19u;
	public const uint EVENT_OBJECT_LOCATIONCHANGE = 32779u;
	/// <summary>
	/// Out-of-context is value 0, so OR-ing it into dwFlags changes nothing. It is the default
	/// unless another context flag is given, and it can be combined with SKIPOWNPROCESS (2) so that
	/// events raised by this process are not delivered back to it.
	/// </summary>
	public const uint WINEVENT_OUTOFCONTEXT = 0u;
	public const uint WINEVENT_SKIPOWNPROCESS = 2u;
	/// <summary>
	/// Sent to an edit control with a pointer to replacement text in lParam. The text replaces the
	/// current selection, or is inserted at the caret when nothing is selected.
	/// </summary>
	public const uint EM_REPLACESEL = 194u;
	/// <summary>
	/// Passed as the child id to AccessibleObjectFromEvent and compared with event child ids, to
	/// mean the object itself rather than one of its children.
	/// </summary>
	public const uint CHILDID_SELF = 0u;
	/// <summary>
	/// Start of the range a window class may use for its own private messages;
	/// RegisterWindowMessage is the route for ids that must agree across processes.
	/// </summary>
	public const uint WM_USER = 1024u;
	public const uint WM_CLOSE = 16u;
	public const uint WM_LBUTTONDBLCLK = 515u;
	public const uint WM_LBUTTONDOWN = 513u;
	public const uint WM_MBUTTONDBLCLK = 521u;
	public const uint WM_MBUTTONDOWN = 519u;
	public const uint WM_MBUTTONUP = 520u;
	public const uint WM_MOUSEMOVE = 512u;
	public const uint WM_RBUTTONDBLCLK = 518u;
	public const uint WM_RBUTTONDOWN = 516u;
	public const uint WM_RBUTTONUP = 517u;
	public const uint WM_COMMAND = 273u;
	public const uint WM_DESTROY = 2u;
	public const uint WM_INITMENUPOPUP = 279u;
	/// <summary>
	/// Sent by accessibility clients to obtain a window's accessible object, the same interface
	/// that AccessibleObjectFromWindow and AccessibleObjectFromEvent return.
	/// </summary>
	public const uint WM_GETOBJECT = 61u;
	public const uint WM_INPUT = 255u;
	/// <summary>
	/// Posted to the window that called RegisterHotKey, with the hotkey id in wParam, so a handler
	/// can tell several registered hotkeys apart.
	/// </summary>
	public const uint WM_HOTKEY = 786u;
	public const uint EVENT_SYSTEM_ALERT = 2u;
	public const uint EVENT_OBJECT_FOCUS = 32773u;
	/// <summary>
	/// Character count, terminator included, commonly used to size path buffers such as the one
	/// QueryFullProcessImageName fills.
	/// </summary>
	public const uint MAX_PATH = 260u;
	/// <summary>
	/// Flag for IAccessible.accSelect that moves keyboard focus to the object.
	/// </summary>
	public const uint SELFLAG_TAKEFOCUS = 1u;
	public const uint EVENT_OBJECT_VALUECHANGE = 32782u;
	/// <summary>
	/// These HRESULT values have the high bit set and exceed int.MaxValue (2147483647), so they are
	/// stored as uint. Comparing one with an int HRESULT, for example COMException.HResult, needs
	/// an unchecked cast on one side.
	/// </summary>
	public const uint UIA_E_ELEMENTNOTAVAILABLE = 2147746305u;
	public const uint UIA_E_INVALIDOPERATION = 2148734217u;
	public const uint UIA_E_TIMEOUT = 2148734213u;
	/// <summary>
	/// Bit flags that apply to the high word of a keystroke lParam, so they are tested against
	/// HIWORD(lParam). KF_UP is 0x8000, the top bit of that word, and KF_REPEAT is 0x4000, the bit
	/// set when the key was already down.
	/// </summary>
	public const uint KF_REPEAT = 16384u;
	public const uint KF_UP = 32768u;
	public const uint EVENT_SYSTEM_FOREGROUND = 3u;
	/// <summary>
	/// The last message a window receives, after WM_DESTROY, which makes it the point to call
	/// RemoveWindowSubclass or release per-window state.
	/// </summary>
	public const uint WM_NCDESTROY = 130u;
	/// <summary>
	/// Declared static readonly rather than const because HRESULT is a struct; zero marks success,
	/// and callers compare returned HRESULTs against it.
	/// </summary>
	public static readonly global::Windows.Win32.Foundation.HRESULT S_OK = (global::Windows.Win32.Foundation.HRESULT)0;

	/// <summary>
	/// Returns an HRESULT instead of throwing. The out object is marshaled as a VARIANT
	/// (UnmanagedType.Struct on object), so pvarChild holds a boxed child id, typically
	/// CHILDID_SELF when the event concerns the object itself.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("OLEACC", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HRESULT AccessibleObjectFromEvent(global::Windows.Win32.Foundation.HWND hwnd, uint dwId, uint dwChildId, out global::Accessibility.IAccessible ppacc, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object pvarChild);

	/// <summary>
	/// Returns an int HRESULT. The iid argument selects the interface to return, and ppvObject is
	/// marshaled both in and out as IUnknown. idObject takes values such as OBJID_CARET.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("oleacc.dll")]
	public static extern int AccessibleObjectFromWindow(nint hwnd, int idObject, ref global::System.Guid iid, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Out] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] ref object ppvObject);

	/// <summary>
	/// Private: reached only through SetWindowLongPtr, which calls this 64-bit entry point only
	/// when IntPtr.Size is 8, because on 32-bit Windows user32 exports only the 32-bit
	/// SetWindowLongW.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	private static extern nint SetWindowLongPtrW(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex, nint dwNewLong);

	/// <summary>
	/// Private for the same reason as SetWindowLongPtrW; GetWindowLongPtr picks between this and
	/// GetWindowLong by pointer size.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	private static extern nint GetWindowLongPtrW(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex);

	/// <summary>
	/// SizeParamIndex = 2 makes the marshaler size rgvarChildren from cChildren. The array must
	/// hold at least that many slots, is copied back after the call, and only the first pcObtained
	/// entries are filled.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("oleacc.dll")]
	public static extern int AccessibleChildren(global::Accessibility.IAccessible paccContainer, int iChildStart, int cChildren, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Out] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 2)] object[] rgvarChildren, out int pcObtained);
	/// <summary>
	/// The identifier's cbSize must be set before the call; on success rect holds the icon's screen
	/// rectangle.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("shell32.dll")]
	public static extern global::Windows.Win32.Foundation.HRESULT Shell_NotifyIconGetRect(ref global::Windows.Win32.UI.Shell.NOTIFYICONIDENTIFIER identifier, out global::Windows.Win32.Foundation.RECT rect);

	/// <summary>
	/// Bound to the shcore scaling API set. The pointer overload writes both DPI values through
	/// dpiX and dpiY; the out overload further down pins two locals for it.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("api-ms-win-shcore-scaling-l1-1-1.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.HRESULT GetDpiForMonitor(global::Windows.Win32.Graphics.Gdi.HMONITOR hmonitor, global::Windows.Win32.UI.HiDpi.MONITOR_DPI_TYPE dpiType, uint* dpiX, uint* dpiY);

	/// <summary>
	/// The subclass is keyed by the pair pfnSubclass and uIdSubclass, and RemoveWindowSubclass must
	/// pass the same pair. The delegate is marshaled to a native function pointer, so the caller
	/// must keep a reference to it for as long as the subclass is installed.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("COMCTL32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL SetWindowSubclass(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.Shell.SUBCLASSPROC pfnSubclass, nuint uIdSubclass, nuint dwRefData);

	[global::System.Runtime.InteropServices.DllImport("COMCTL32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL RemoveWindowSubclass(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.Shell.SUBCLASSPROC pfnSubclass, nuint uIdSubclass);

	/// <summary>
	/// Called from inside a subclass procedure to hand the message to the next handler in the
	/// chain; its LRESULT is what the subclass procedure returns when it does not handle the
	/// message itself.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("COMCTL32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.LRESULT DefSubclassProc(global::Windows.Win32.Foundation.HWND hWnd, uint uMsg, global::Windows.Win32.Foundation.WPARAM wParam, global::Windows.Win32.Foundation.LPARAM lParam);

	/// <summary>
	/// cbAttribute must equal the byte size of the buffer behind pvAttribute, which differs by
	/// attribute; a mismatch makes the call fail with an error HRESULT.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("dwmapi.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.HRESULT DwmGetWindowAttribute(global::Windows.Win32.Foundation.HWND hwnd, global::Windows.Win32.Graphics.Dwm.DWMWINDOWATTRIBUTE dwAttribute, void* pvAttribute, uint cbAttribute);

	/// <summary>
	/// Raw-handle form; the SafeHandle overload below keeps the device context alive for the
	/// duration of the call.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("GDI32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int GetDeviceCaps(global::Windows.Win32.Graphics.Gdi.HDC hdc, global::Windows.Win32.Graphics.Gdi.GET_DEVICE_CAPS_INDEX index);

	/// <summary>
	/// Frees GDI objects such as regions from CreateRectRgn, except a region already handed to a
	/// window by a successful SetWindowRgn.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("GDI32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL DeleteObject(global::Windows.Win32.Graphics.Gdi.HGDIOBJ ho);

	[global::System.Runtime.InteropServices.DllImport("GDI32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL DeleteEnhMetaFile(global::Windows.Win32.Graphics.Gdi.HENHMETAFILE hmf);

	/// <summary>
	/// Returns a raw region handle, or zero on failure; the _SafeHandle variants below wrap the
	/// result.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("GDI32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Graphics.Gdi.HRGN CreateRectRgn(int x1, int y1, int x2, int y2);

	/// <summary>
	/// w and h are the width and height of the ellipse used to round each corner, so w = h = 10 on
	/// a 0,0,100,50 rectangle gives corners with a radius of about 5.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("GDI32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Graphics.Gdi.HRGN CreateRoundRectRgn(int x1, int y1, int x2, int y2, int w, int h);

	/// <summary>
	/// SetLastError = true keeps the Win32 error so Marshal.GetLastWin32Error can report why the
	/// call failed.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL FreeLibrary(global::Windows.Win32.Foundation.HINSTANCE hLibModule);

	/// <summary>
	/// Native thread id, the kind SetWindowsHookEx, SetWinEventHook and AttachThreadInput take, as
	/// opposed to a managed thread id.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern uint GetCurrentThreadId();

	/// <summary>
	/// Returns the previous mode, which the caller can pass back later to restore it.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern uint SetErrorMode(global::Windows.Win32.System.Diagnostics.Debug.THREAD_ERROR_MODE uMode);

	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL CloseHandle(global::Windows.Win32.Foundation.HANDLE hObject);

	/// <summary>
	/// Returns a zero handle on failure, with the reason kept for GetLastWin32Error;
	/// OpenProcess_SafeHandle wraps the result so it is closed on disposal.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HANDLE OpenProcess(global::Windows.Win32.System.Threading.PROCESS_ACCESS_RIGHTS dwDesiredAccess, global::Windows.Win32.Foundation.BOOL bInheritHandle, uint dwProcessId);

	/// <summary>
	/// lpdwSize is in/out: the buffer capacity in characters going in, and the characters written,
	/// excluding the terminator, coming out.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "QueryFullProcessImageNameW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL QueryFullProcessImageName(global::Windows.Win32.Foundation.HANDLE hProcess, global::Windows.Win32.System.Threading.PROCESS_NAME_FORMAT dwFlags, global::Windows.Win32.Foundation.PWSTR lpExeName, uint* lpdwSize);

	/// <summary>
	/// Reports failure through its WIN32_ERROR return rather than the last-error slot, which is why
	/// SetLastError is not set. The length is in/out, and too small a buffer fails with the needed
	/// length written back.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.WIN32_ERROR GetApplicationUserModelId(global::Windows.Win32.Foundation.HANDLE hProcess, uint* applicationUserModelIdLength, global::Windows.Win32.Foundation.PWSTR applicationUserModelId);

	/// <summary>
	/// ProcessInformationClass chooses which structure is written to ProcessInformation, and
	/// ProcessInformationLength must match that structure's size. ReturnLength reports the bytes
	/// written or needed, and the result is an NTSTATUS rather than a BOOL or HRESULT.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ntdll.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.NTSTATUS NtQueryInformationProcess(global::Windows.Win32.Foundation.HANDLE ProcessHandle, global::Windows.Win32.System.Threading.PROCESSINFOCLASS ProcessInformationClass, void* ProcessInformation, uint ProcessInformationLength, uint* ReturnLength);

	/// <summary>
	/// The out parameter receives the previously registered filter; passing it back in a later call
	/// restores it.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("OLE32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HRESULT CoRegisterMessageFilter(global::Windows.Win32.Media.Audio.IMessageFilter lpMessageFilter, out global::Windows.Win32.Media.Audio.IMessageFilter lplpMessageFilter);

	/// <summary>
	/// 32-bit form, used directly for extended styles and chosen by GetWindowLongPtr when
	/// IntPtr.Size is 4.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "GetWindowLongW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int GetWindowLong(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex);

	/// <summary>
	/// Returns the previous value. Zero can be a legitimate previous value, so failure is told
	/// apart only through the last error, which SetLastError keeps.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "SetWindowLongW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int SetWindowLong(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex, int dwNewLong);

	/// <summary>
	/// Queues the message and returns without waiting, so nothing the handler computes comes back;
	/// SendMessage below is the synchronous counterpart that returns the handler's LRESULT.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "PostMessageW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL PostMessage(global::Windows.Win32.Foundation.HWND hWnd, uint Msg, global::Windows.Win32.Foundation.WPARAM wParam, global::Windows.Win32.Foundation.LPARAM lParam);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL SetWindowPos(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.Foundation.HWND hWndInsertAfter, int X, int Y, int cx, int cy, global::Windows.Win32.UI.WindowsAndMessaging.SET_WINDOW_POS_FLAGS uFlags);

	/// <summary>
	/// The SCROLLINFO must have cbSize and fMask set before the call, since fMask selects which
	/// fields are filled.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetScrollInfo(global::Windows.Win32.Foundation.HWND hwnd, global::Windows.Win32.UI.WindowsAndMessaging.SCROLLBAR_CONSTANTS nBar, global::Windows.Win32.UI.WindowsAndMessaging.SCROLLINFO* lpsi);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetWindowRect(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.Foundation.RECT* lpRect);

	/// <summary>
	/// A zero hWndChildAfter starts the search at the first child; passing the previous result as
	/// hWndChildAfter walks through every match one at a time.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "FindWindowExW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HWND FindWindowEx(global::Windows.Win32.Foundation.HWND hWndParent, global::Windows.Win32.Foundation.HWND hWndChildAfter, global::Windows.Win32.Foundation.PCWSTR lpszClass, global::Windows.Win32.Foundation.PCWSTR lpszWindow);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "FindWindowW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HWND FindWindow(global::Windows.Win32.Foundation.PCWSTR lpClassName, global::Windows.Win32.Foundation.PCWSTR lpWindowName);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL IsWindowVisible(global::Windows.Win32.Foundation.HWND hWnd);

	/// <summary>
	/// The callback returns a BOOL, and returning false stops the walk early. lParam is handed
	/// unchanged to every callback invocation, and the delegate only has to stay alive for the
	/// duration of this call.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL EnumChildWindows(global::Windows.Win32.Foundation.HWND hWndParent, global::Windows.Win32.UI.WindowsAndMessaging.WNDENUMPROC lpEnumFunc, global::Windows.Win32.Foundation.LPARAM lParam);

	/// <summary>
	/// Returns the number of characters copied, without the terminator, or 0 on failure; the string
	/// overload below relies on that zero to return an empty string.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "GetClassNameW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int GetClassName(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.Foundation.PWSTR lpClassName, int nMaxCount);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Graphics.Gdi.HMONITOR MonitorFromPoint(global::System.Drawing.Point pt, global::Windows.Win32.Graphics.Gdi.MONITOR_FROM_FLAGS dwFlags);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Graphics.Gdi.HMONITOR MonitorFromRect(global::Windows.Win32.Foundation.RECT* lprc, global::Windows.Win32.Graphics.Gdi.MONITOR_FROM_FLAGS dwFlags);

	/// <summary>
	/// Returns 1 when the device context was released and 0 when it was not.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int ReleaseDC(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.Graphics.Gdi.HDC hDC);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HWND GetForegroundWindow();

	/// <summary>
	/// Returns the context that was in effect before, so a caller can switch the thread's awareness
	/// temporarily and then restore it by passing the returned value back.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.UI.HiDpi.DPI_AWARENESS_CONTEXT SetThreadDpiAwarenessContext(global::Windows.Win32.UI.HiDpi.DPI_AWARENESS_CONTEXT dpiContext);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.UI.HiDpi.DPI_AWARENESS_CONTEXT GetThreadDpiAwarenessContext();

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.UI.HiDpi.DPI_AWARENESS_CONTEXT GetWindowDpiAwarenessContext(global::Windows.Win32.Foundation.HWND hwnd);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL UnhookWindowsHookEx(global::Windows.Win32.UI.WindowsAndMessaging.HHOOK hhk);

	/// <summary>
	/// Raw form returning an HHOOK; the SafeHandle overload below wraps the result in an
	/// UnhookWindowsHookExSafeHandle.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "SetWindowsHookExW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.UI.WindowsAndMessaging.HHOOK SetWindowsHookEx(global::Windows.Win32.UI.WindowsAndMessaging.WINDOWS_HOOK_ID idHook, global::Windows.Win32.UI.WindowsAndMessaging.HOOKPROC lpfn, global::Windows.Win32.Foundation.HINSTANCE hmod, uint dwThreadId);

	/// <summary>
	/// Forwards a hook notification to the next hook in the chain; hook procedures return its
	/// LRESULT when they do not consume the event.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.LRESULT CallNextHookEx(global::Windows.Win32.UI.WindowsAndMessaging.HHOOK hhk, int nCode, global::Windows.Win32.Foundation.WPARAM wParam, global::Windows.Win32.Foundation.LPARAM lParam);

	/// <summary>
	/// The high bit of the short marks the key as down, so a negative result means pressed; the low
	/// bit (value &amp; 1) is the toggle state, for example of Caps Lock.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern short GetKeyState(int nVirtKey);

	/// <summary>
	/// Reports focus only within the calling thread's message queue, so it returns zero when focus
	/// belongs to another thread; GetGUIThreadInfo covers that case.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HWND GetFocus();

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL DestroyMenu(global::Windows.Win32.UI.WindowsAndMessaging.HMENU hMenu);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HWND GetAncestor(global::Windows.Win32.Foundation.HWND hwnd, global::Windows.Win32.UI.WindowsAndMessaging.GET_ANCESTOR_FLAGS gaFlags);

	/// <summary>
	/// The client rectangle is in client coordinates, so left and top are always 0 and right and
	/// bottom give the width and height.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetClientRect(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.Foundation.RECT* lpRect);

	/// <summary>
	/// The return packs the offset that was added: horizontal in the low word, vertical in the high
	/// word, read with LOWORD and HIWORD. A return of 0x00140064 means 100 across and 20 down,
	/// while a negative offset such as -100 reads back from LOWORD as 65436, because these helpers
	/// do not sign-extend.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe int MapWindowPoints(global::Windows.Win32.Foundation.HWND hWndFrom, global::Windows.Win32.Foundation.HWND hWndTo, global::System.Drawing.Point* lpPoints, uint cPoints);

	/// <summary>
	/// Writes screen coordinates, which ScreenToClient converts for a given window.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetCursorPos(global::System.Drawing.Point* lpPoint);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.HWND WindowFromPoint(global::System.Drawing.Point Point);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL ScreenToClient(global::Windows.Win32.Foundation.HWND hWnd, global::System.Drawing.Point* lpPoint);

	/// <summary>
	/// Returns the number of events actually inserted, which is less than cInputs when input was
	/// blocked; cbSize must be the byte size of one INPUT.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe uint SendInput(uint cInputs, global::Windows.Win32.UI.Input.KeyboardAndMouse.INPUT* pInputs, int cbSize);

	/// <summary>
	/// Returns the thread id; the process id is written only when lpdwProcessId is non-null, which
	/// is why the parameter is marked Optional.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe uint GetWindowThreadProcessId(global::Windows.Win32.Foundation.HWND hWnd, [global::System.Runtime.InteropServices.Optional] uint* lpdwProcessId);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL UnhookWinEvent(global::Windows.Win32.UI.Accessibility.HWINEVENTHOOK hWinEventHook);

	/// <summary>
	/// An idProcess and idThread of 0 mean all processes and threads. With WINEVENT_OUTOFCONTEXT
	/// the callback runs on the thread that set the hook, which must pump messages, and the
	/// delegate must outlive the hook.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.UI.Accessibility.HWINEVENTHOOK SetWinEventHook(uint eventMin, uint eventMax, global::Windows.Win32.Foundation.HINSTANCE hmodWinEventProc, global::Windows.Win32.UI.Accessibility.WINEVENTPROC pfnWinEventProc, uint idProcess, uint idThread, uint dwFlags);

	/// <summary>
	/// Blocks until the target window's procedure returns, and passes its LRESULT back; a call
	/// across threads waits for the other thread to process the message.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "SendMessageW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.LRESULT SendMessage(global::Windows.Win32.Foundation.HWND hWnd, uint Msg, global::Windows.Win32.Foundation.WPARAM wParam, global::Windows.Win32.Foundation.LPARAM lParam);

	/// <summary>
	/// Writes exactly 256 bytes, one per virtual-key code; the span overload enforces that size
	/// before calling.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetKeyboardState(byte* lpKeyState);

	/// <summary>
	/// Returns the number of characters written to pwszBuff, 0 when the key produces none, or a
	/// negative value for a dead key. lpKeyState must be a 256-byte table like the one
	/// GetKeyboardState fills.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe int ToUnicodeEx(uint wVirtKey, uint wScanCode, byte* lpKeyState, global::Windows.Win32.Foundation.PWSTR pwszBuff, int cchBuff, uint wFlags, global::Windows.Win32.UI.TextServices.HKL dwhkl);

	/// <summary>
	/// An idThread of 0 means the calling thread; another thread's id returns that thread's active
	/// layout.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.UI.TextServices.HKL GetKeyboardLayout(uint idThread);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL ClientToScreen(global::Windows.Win32.Foundation.HWND hWnd, global::System.Drawing.Point* lpPoint);

	/// <summary>
	/// pgui.cbSize must be set before the call; an idThread of 0 selects the foreground thread,
	/// which is how focus and caret in other applications are found.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetGUIThreadInfo(uint idThread, global::Windows.Win32.UI.WindowsAndMessaging.GUITHREADINFO* pgui);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL EnumWindows(global::Windows.Win32.UI.WindowsAndMessaging.WNDENUMPROC lpEnumFunc, global::Windows.Win32.Foundation.LPARAM lParam);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL IsIconic(global::Windows.Win32.Foundation.HWND hWnd);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern uint GetDpiForSystem();

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern uint GetDpiForWindow(global::Windows.Win32.Foundation.HWND hwnd);

	/// <summary>
	/// The same string yields the same id in every process for the session, so separate processes
	/// can agree on a message without sharing constants; 0 means failure.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "RegisterWindowMessageW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern uint RegisterWindowMessage(global::Windows.Win32.Foundation.PCWSTR lpString);

	/// <summary>
	/// Windows may refuse the request, returning false, depending on which process currently holds
	/// the foreground.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL SetForegroundWindow(global::Windows.Win32.Foundation.HWND hWnd);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL IsChild(global::Windows.Win32.Foundation.HWND hWndParent, global::Windows.Win32.Foundation.HWND hWnd);

	/// <summary>
	/// Takes a typed index, while GetSystemMetricsForDpi below takes a plain int for the same
	/// indexes.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int GetSystemMetrics(global::Windows.Win32.UI.WindowsAndMessaging.SYSTEM_METRICS_INDEX nIndex);

	/// <summary>
	/// lpmi.cbSize must be set before the call; rcMonitor and rcWork are returned in virtual-screen
	/// coordinates.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "GetMonitorInfoW", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetMonitorInfo(global::Windows.Win32.Graphics.Gdi.HMONITOR hMonitor, global::Windows.Win32.Graphics.Gdi.MONITORINFO* lpmi);

	/// <summary>
	/// plii.cbSize must be set; dwTime is a tick count comparable with the system tick count to
	/// measure idle time.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL GetLastInputInfo(global::Windows.Win32.UI.Input.KeyboardAndMouse.LASTINPUTINFO* plii);

	/// <summary>
	/// Input-state sharing stays until a matching call with fAttach false, so every attach needs a
	/// later detach with the same two thread ids.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL AttachThreadInput(uint idAttach, uint idAttachTo, global::Windows.Win32.Foundation.BOOL fAttach);

	/// <summary>
	/// Each (hWnd, id) pair can be registered once; WM_HOTKEY arrives at hWnd with that id, and
	/// UnregisterHotKey must use the same pair.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL RegisterHotKey(global::Windows.Win32.Foundation.HWND hWnd, int id, global::Windows.Win32.UI.Input.KeyboardAndMouse.HOT_KEY_MODIFIERS fsModifiers, uint vk);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL UnregisterHotKey(global::Windows.Win32.Foundation.HWND hWnd, int id);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL IsZoomed(global::Windows.Win32.Foundation.HWND hWnd);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Graphics.Gdi.HMONITOR MonitorFromWindow(global::Windows.Win32.Foundation.HWND hwnd, global::Windows.Win32.Graphics.Gdi.MONITOR_FROM_FLAGS dwFlags);

	/// <summary>
	/// Same metrics as GetSystemMetrics but scaled for the given DPI, so a value retrieved for 144
	/// DPI is about 1.5 times the value for 96 DPI.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int GetSystemMetricsForDpi(int nIndex, uint dpi);

	/// <summary>
	/// Changes how the window's content may be captured; returns false on failure, with the reason
	/// in the last error.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern global::Windows.Win32.Foundation.BOOL SetWindowDisplayAffinity(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_DISPLAY_AFFINITY dwAffinity);

	/// <summary>
	/// On success the system takes ownership of hRgn, so the region must not be deleted or reused
	/// afterward; a zero region removes the window's region.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern int SetWindowRgn(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.Graphics.Gdi.HRGN hRgn, global::Windows.Win32.Foundation.BOOL bRedraw);

	/// <summary>
	/// hSession comes from WinHttpOpen. The proxy strings written into WINHTTP_PROXY_INFO are
	/// allocated by WinHTTP and must be freed with GlobalFree by the caller.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("WINHTTP.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL WinHttpGetProxyForUrl(void* hSession, global::Windows.Win32.Foundation.PCWSTR lpcwszUrl, global::Windows.Win32.Networking.WinHttp.WINHTTP_AUTOPROXY_OPTIONS* pAutoProxyOptions, global::Windows.Win32.Networking.WinHttp.WINHTTP_PROXY_INFO* pProxyInfo);

	/// <summary>
	/// Returns a null pointer on failure; a non-null session must eventually be passed to
	/// WinHttpCloseHandle.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("WINHTTP.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe void* WinHttpOpen(global::Windows.Win32.Foundation.PCWSTR pszAgentW, global::Windows.Win32.Networking.WinHttp.WINHTTP_ACCESS_TYPE dwAccessType, global::Windows.Win32.Foundation.PCWSTR pszProxyW, global::Windows.Win32.Foundation.PCWSTR pszProxyBypassW, uint dwFlags);

	[global::System.Runtime.InteropServices.DllImport("WINHTTP.dll", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL WinHttpCloseHandle(void* hInternet);

	/// <summary>
	/// A null hInternet applies the option process-wide; lpBuffer and dwBufferLength may be null
	/// and 0 for options that carry no data.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("WININET.dll", EntryPoint = "InternetSetOptionW", SetLastError = true, ExactSpelling = true)]
	[global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
	public static extern unsafe global::Windows.Win32.Foundation.BOOL InternetSetOption([global::System.Runtime.InteropServices.Optional] void* hInternet, uint dwOption, [global::System.Runtime.InteropServices.Optional] void* lpBuffer, uint dwBufferLength);

	/// <summary>
	/// Casting to uint makes the shift logical, and the 0xFFFF mask keeps 16 bits, so the result is
	/// always in 0..65535. For 0x00140064, HIWORD gives 0x14 = 20; for -1, it gives 65535, not -1.
	/// </summary>
	public static int HIWORD(int n) => (int)(((uint)(n) >> 16) & 0xFFFF);
	/// <summary>
	/// Masks the low 16 bits with no sign extension: 0x00140064 gives 0x64 = 100, and -1 gives
	/// 65535.
	/// </summary>
	public static int LOWORD(int n) => (int)((n) & 0xFFFF);

	/// <inheritdoc cref="GetClassName"/>
	public static unsafe string GetClassName(global::Windows.Win32.Foundation.HWND hWnd, int nMaxCount = 256)
	{
		// Allocates a nMaxCount-character buffer and pins it for the native call. A negative
		// nMaxCount throws from the array allocation before any native call.
		fixed (char* lpClassName = new char[nMaxCount])
		{
			// The native call writes a terminated string, so new string(char*) reads up to that
			// terminator; a result of 0 means failure and yields an empty string rather than null.
			return GetClassName(hWnd, lpClassName, nMaxCount) != 0 ? new string(lpClassName) : string.Empty;
		}
	}
	/// <include file='PInvoke.GetWindowThreadProcessId.xml' path='doc/members/member[@name="GetWindowThreadProcessId(Windows.Win32.Foundation.HWND,uint*)"]/*' />
	public static unsafe uint GetWindowThreadProcessId(global::Windows.Win32.Foundation.HWND hWnd, out uint lpdwProcessId)
	{
		// Pins the out parameter so the native call can write the process id straight into the
		// caller's variable.
		fixed (uint* pcpdwProcessId = &lpdwProcessId)
		{
			return GetWindowThreadProcessId(hWnd, pcpdwProcessId);
		}
	}

	/// <summary>
	/// Read-modify-write of the extended style: the existing bits are kept and the new ones OR-ed
	/// in, so this only ever adds styles. Existing 0x100 plus style 0x8 stores 0x108, and calling
	/// it twice with the same style leaves the value unchanged.
	/// </summary>
	public static void AddExtendedWindowStyle(nint hwnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_EX_STYLE style)
	{
		// The 32-bit GetWindowLong is enough because extended styles fit in 32 bits on both 32-bit
		// and 64-bit processes.
		var existingStyle = GetWindowLong((global::Windows.Win32.Foundation.HWND)hwnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);
		SetWindowLong((global::Windows.Win32.Foundation.HWND)hwnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE, existingStyle | (int)style);
	}

	/// <include file='PInvoke.SetWindowLongPtr.xml' path='doc/members/member[@name="SetWindowLongPtr(Windows.Win32.Foundation.HWND,Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX,nint)"]/*' />
	public static nint SetWindowLongPtr(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex, nint dwNewLong)
	{
		// An IntPtr.Size of 4 means a 32-bit process, where SetWindowLongPtrW is not exported;
		// there nint is 32 bits wide, so the casts to and from int lose nothing.
		return global::System.IntPtr.Size == 4
			? (nint)SetWindowLong(hWnd, nIndex, (int)dwNewLong)
			: SetWindowLongPtrW(hWnd, nIndex, dwNewLong);
	}

	/// <include file='PInvoke.GetWindowLongPtr.xml' path='doc/members/member[@name="GetWindowLongPtr(Windows.Win32.Foundation.HWND,Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX)"]/*' />
	public static nint GetWindowLongPtr(global::Windows.Win32.Foundation.HWND hWnd, global::Windows.Win32.UI.WindowsAndMessaging.WINDOW_LONG_PTR_INDEX nIndex)
	{
		// Same pointer-size switch as SetWindowLongPtr, widening the 32-bit result back to nint on
		// 32-bit processes.
		return global::System.IntPtr.Size == 4
			? (nint)GetWindowLong(hWnd, nIndex)
			: GetWindowLongPtrW(hWnd, nIndex);
	}

	/// <inheritdoc cref="GetDpiForMonitor"/>
	public static unsafe global::Windows.Win32.Foundation.HRESULT GetDpiForMonitor(global::Windows.Win32.Graphics.Gdi.HMONITOR hmonitor, global::Windows.Win32.UI.HiDpi.MONITOR_DPI_TYPE dpiType, out uint dpiX, out uint dpiY)
	{
		// Pins both out parameters so the native call writes the DPI values directly into the
		// caller's variables; the pinning order has no effect.
		fixed (uint* pcdpiY = &dpiY)
		fixed (uint* pcdpiX = &dpiX)
		{
			return GetDpiForMonitor(hmonitor, dpiType, pcdpiX, pcdpiY);
		}
	}

	/// <inheritdoc cref="GetDeviceCaps"/>
	public static int GetDeviceCaps(global::System.Runtime.InteropServices.SafeHandle hdc, global::Windows.Win32.Graphics.Gdi.GET_DEVICE_CAPS_INDEX index)
	{
		// Records whether DangerousAddRef succeeded, so the finally block releases only a
		// reference that was actually taken.
		bool hdcAddRef = false;
		try
		{
			// Stays the zero handle when hdc is null, so a null SafeHandle reaches the native call
			// as a zero HDC rather than throwing.
			global::Windows.Win32.Graphics.Gdi.HDC hdc2 = default(global::Windows.Win32.Graphics.Gdi.HDC);
			if (hdc is not null)
			{
				// Raising the reference count keeps the handle from being closed by another thread
				// or by finalization while native code is using it.
				hdc.DangerousAddRef(ref hdcAddRef);
				hdc2 = (global::Windows.Win32.Graphics.Gdi.HDC)hdc.DangerousGetHandle();
			}
			return GetDeviceCaps(hdc2, index);
		}
		finally
		{
			// DangerousAddRef can throw before setting the flag; checking the flag keeps the
			// release balanced with the add in that case too.
			if (hdcAddRef)
			{
				hdc.DangerousRelease();
			}
		}
	}

	/// <inheritdoc cref="CreateRectRgn"/>
	public static DeleteObjectSafeHandle CreateRectRgn_SafeHandle(int x1, int y1, int x2, int y2)
	{
		// The raw handle is wrapped whether or not creation succeeded, so a failed call still
		// returns a wrapper, holding a zero handle.
		var handle = CreateRectRgn(x1, y1, x2, y2);
		// The second argument true is passed to the wrapper with the handle; after a successful
		// SetWindowRgn the region belongs to the window and must not be deleted again.
		return new DeleteObjectSafeHandle((nint)handle, true);
	}

	/// <inheritdoc cref="CreateRoundRectRgn"/>
	public static DeleteObjectSafeHandle CreateRoundRectRgn_SafeHandle(int x1, int y1, int x2, int y2, int w, int h)
	{
		// Same wrapping as CreateRectRgn_SafeHandle, with w and h giving the corner ellipse size.
		var handle = CreateRoundRectRgn(x1, y1, x2, y2, w, h);
		return new DeleteObjectSafeHandle((nint)handle, true);
	}

	/// <inheritdoc cref="OpenProcess"/>
	public static Microsoft.Win32.SafeHandles.SafeFileHandle OpenProcess_SafeHandle(global::Windows.Win32.System.Threading.PROCESS_ACCESS_RIGHTS dwDesiredAccess, global::Windows.Win32.Foundation.BOOL bInheritHandle, uint dwProcessId)
	{
		// Returns zero on failure, with the reason available from GetLastWin32Error right after
		// this call.
		var __result = OpenProcess(dwDesiredAccess, bInheritHandle, dwProcessId);
		// SafeFileHandle is used as a general kernel-handle owner: ownsHandle true makes disposal
		// close the process handle, and IsInvalid is true for the zero handle a failed OpenProcess
		// returns.
		return new Microsoft.Win32.SafeHandles.SafeFileHandle((nint)__result, true);
	}

	/// <inheritdoc cref="QueryFullProcessImageName"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL QueryFullProcessImageName(global::System.Runtime.InteropServices.SafeHandle hProcess, global::Windows.Win32.System.Threading.PROCESS_NAME_FORMAT dwFlags, global::Windows.Win32.Foundation.PWSTR lpExeName, ref uint lpdwSize)
	{
		// Same add-ref and release pattern as GetDeviceCaps, keeping the process handle alive
		// across the native call.
		bool hProcessAddRef = false;
		try
		{
			// Pins lpdwSize so the native call can update the caller's count in place: capacity in
			// characters going in, characters written excluding the terminator coming out.
			fixed (uint* pcpdwSize = &lpdwSize)
			{
				global::Windows.Win32.Foundation.HANDLE hProcess2 = default(global::Windows.Win32.Foundation.HANDLE);
				// A null hProcess is passed as a zero handle, which makes the native call fail
				// rather than throw here.
				if (hProcess is not null)
				{
					hProcess.DangerousAddRef(ref hProcessAddRef);
					hProcess2 = (global::Windows.Win32.Foundation.HANDLE)hProcess.DangerousGetHandle();
				}
				// lpExeName is a caller-owned buffer that must hold at least the capacity given in
				// lpdwSize.
				return QueryFullProcessImageName(hProcess2, dwFlags, lpExeName, pcpdwSize);
			}
		}
		finally
		{
			if (hProcessAddRef)
			{
				hProcess.DangerousRelease();
			}
		}
	}

		/// <inheritdoc cref="GetApplicationUserModelId"/>
	public static unsafe global::Windows.Win32.Foundation.WIN32_ERROR GetApplicationUserModelId(global::System.Runtime.InteropServices.SafeHandle hProcess, ref uint applicationUserModelIdLength, global::Windows.Win32.Foundation.PWSTR applicationUserModelId)
	{
		// Same add-ref and release pattern around the process handle as QueryFullProcessImageName.
		bool hProcessAddRef = false;
		try
		{
			// The length is pinned in place: on input it is the buffer size in characters, and
			// after a too-small buffer it holds the size required, so a caller can retry with that
			// size.
			fixed (uint* pcapplicationUserModelIdLength = &applicationUserModelIdLength)
			{
				global::Windows.Win32.Foundation.HANDLE hProcess2 = default(global::Windows.Win32.Foundation.HANDLE);
				if (hProcess is not null)
				{
					hProcess.DangerousAddRef(ref hProcessAddRef);
					hProcess2 = (global::Windows.Win32.Foundation.HANDLE)hProcess.DangerousGetHandle();
				}
				// The WIN32_ERROR result is returned unchanged; success is the zero error value.
				return GetApplicationUserModelId(hProcess2, pcapplicationUserModelIdLength, applicationUserModelId);
			}
		}
		finally
		{
			if (hProcessAddRef)
			{
				hProcess.DangerousRelease();
			}
		}
	}

	/// <inheritdoc cref="NtQueryInformationProcess"/>
	public static unsafe global::Windows.Win32.Foundation.NTSTATUS NtQueryInformationProcess(global::System.Runtime.InteropServices.SafeHandle ProcessHandle, global::Windows.Win32.System.Threading.PROCESSINFOCLASS ProcessInformationClass, void* ProcessInformation, uint ProcessInformationLength, ref uint ReturnLength)
	{
		// Same handle pattern again, so the process handle stays open while the native query runs.
		bool ProcessHandleAddRef = false;
		try
		{
			// ReturnLength is pinned so the size written or required lands in the caller's
			// variable, which lets a caller resize the buffer when the class's structure size is
			// not known in advance.
			fixed (uint* pcReturnLength = &ReturnLength)
			{
				global::Windows.Win32.Foundation.HANDLE ProcessHandle2 = default(global::Windows.Win32.Foundation.HANDLE);
				if (ProcessHandle is not null)
				{
					ProcessHandle.DangerousAddRef(ref ProcessHandleAddRef);
					ProcessHandle2 = (global::Windows.Win32.Foundation.HANDLE)ProcessHandle.DangerousGetHandle();
				}
				// ProcessInformation is already a raw pointer, so the caller must keep that buffer
				// alive and at least ProcessInformationLength bytes long.
				return NtQueryInformationProcess(ProcessHandle2, ProcessInformationClass, ProcessInformation, ProcessInformationLength, pcReturnLength);
			}
		}
		finally
		{
			if (ProcessHandleAddRef)
			{
				ProcessHandle.DangerousRelease();
			}
		}
	}
	/// <include file='PInvoke.GetScrollInfo.xml' path='doc/members/member[@name="GetScrollInfo(Windows.Win32.Foundation.HWND,Windows.Win32.UI.WindowsAndMessaging.SCROLLBAR_CONSTANTS,Windows.Win32.UI.WindowsAndMessaging.SCROLLINFO*)"]/*' />
	public static unsafe global::Windows.Win32.Foundation.BOOL GetScrollInfo(global::Windows.Win32.Foundation.HWND hwnd, global::Windows.Win32.UI.WindowsAndMessaging.SCROLLBAR_CONSTANTS nBar, ref global::Windows.Win32.UI.WindowsAndMessaging.SCROLLINFO lpsi)
	{
		// The caller's SCROLLINFO is pinned and updated in place, so its cbSize and fMask must
		// already be set when it is passed in.
		fixed (global::Windows.Win32.UI.WindowsAndMessaging.SCROLLINFO* pclpsi = &lpsi)
		{
			return GetScrollInfo(hwnd, nBar, pclpsi);
		}
	}

	/// <inheritdoc cref="GetWindowRect"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL GetWindowRect(global::Windows.Win32.Foundation.HWND hWnd, out global::Windows.Win32.Foundation.RECT lpRect)
	{
		// Pins the out RECT so the native call fills the caller's variable directly; on failure
		// its contents are not meaningful.
		fixed (global::Windows.Win32.Foundation.RECT* pclpRect = &lpRect)
		{
			return GetWindowRect(hWnd, pclpRect);
		}
	}

	/// <inheritdoc cref="FindWindowEx"/>
	public static unsafe global::Windows.Win32.Foundation.HWND FindWindowEx(global::Windows.Win32.Foundation.HWND hWndParent, global::Windows.Win32.Foundation.HWND hWndChildAfter, string? lpszClass, string? lpszWindow)
	{
		// Pinning a null string gives a null pointer, so a null class or window name reaches the
		// native call as null, which matches any class or any title.
		fixed (char* pclpszWindow = lpszWindow)
		fixed (char* pclpszClass = lpszClass)
		{
			// Pinned string data is terminated, so the native call can read each name as a wide C
			// string without copying.
			return FindWindowEx(hWndParent, hWndChildAfter, pclpszClass, pclpszWindow);
		}
	}

	/// <inheritdoc cref="FindWindow"/>
	public static unsafe global::Windows.Win32.Foundation.HWND FindWindow(string? lpClassName, string? lpWindowName)
	{
		// Null arguments become null pointers in the same way as in FindWindowEx, so
		// FindWindow(null, title) matches by title alone.
		fixed (char* pclpWindowName = lpWindowName)
		fixed (char* pclpClassName = lpClassName)
		{
			return FindWindow(pclpClassName, pclpWindowName);
		}
	}

	/// <inheritdoc cref="MonitorFromRect"/>
	public static unsafe global::Windows.Win32.Graphics.Gdi.HMONITOR MonitorFromRect(in global::Windows.Win32.Foundation.RECT lprc, global::Windows.Win32.Graphics.Gdi.MONITOR_FROM_FLAGS dwFlags)
	{
		// An in parameter cannot be written by the caller's code here, but it can still be pinned
		// and passed by address for the native call to read.
		fixed (global::Windows.Win32.Foundation.RECT* pclprc = &lprc)
		{
			return MonitorFromRect(pclprc, dwFlags);
		}
	}

	/// <inheritdoc cref="SetWindowsHookEx"/>
	public static global::Windows.Win32.UnhookWindowsHookExSafeHandle SetWindowsHookEx(global::Windows.Win32.UI.WindowsAndMessaging.WINDOWS_HOOK_ID idHook, global::Windows.Win32.UI.WindowsAndMessaging.HOOKPROC lpfn, global::System.Runtime.InteropServices.SafeHandle hmod, uint dwThreadId)
	{
		// Same add-ref and release pattern around the module handle; a null hmod is passed as a
		// zero HINSTANCE.
		bool hmodAddRef = false;
		try
		{
			global::Windows.Win32.Foundation.HINSTANCE hmod2 = default(global::Windows.Win32.Foundation.HINSTANCE);
			if (hmod is not null)
			{
				hmod.DangerousAddRef(ref hmodAddRef);
				hmod2 = (global::Windows.Win32.Foundation.HINSTANCE)hmod.DangerousGetHandle();
			}
			// Only a native function pointer derived from lpfn reaches the hook, so the caller
			// must hold the delegate for as long as the returned hook handle is alive.
			var __result = SetWindowsHookEx(idHook, lpfn, hmod2, dwThreadId);
			// The result is wrapped with true as the second argument even when SetWindowsHookEx
			// returned zero, so callers should check the wrapper's handle before relying on the
			// hook.
			return new global::Windows.Win32.UnhookWindowsHookExSafeHandle((nint)__result, true);
		}
		finally
		{
			if (hmodAddRef)
			{
				hmod.DangerousRelease();
			}
		}
	}

	/// <inheritdoc cref="CallNextHookEx"/>
	public static global::Windows.Win32.Foundation.LRESULT CallNextHookEx(global::System.Runtime.InteropServices.SafeHandle? hhk, int nCode, global::Windows.Win32.Foundation.WPARAM wParam, global::Windows.Win32.Foundation.LPARAM lParam)
	{
		// The hook handle is nullable here: null is passed as a zero HHOOK, and no reference is
		// taken or released.
		bool hhkAddRef = false;
		try
		{
			global::Windows.Win32.UI.WindowsAndMessaging.HHOOK hhk2 = default(global::Windows.Win32.UI.WindowsAndMessaging.HHOOK);
			if (hhk is not null)
			{
				hhk.DangerousAddRef(ref hhkAddRef);
				hhk2 = (global::Windows.Win32.UI.WindowsAndMessaging.HHOOK)hhk.DangerousGetHandle();
			}
			// The hook procedure's arguments pass through untouched, so the next hook in the chain
			// sees the same nCode, wParam and lParam.
			return CallNextHookEx(hhk2, nCode, wParam, lParam);
		}
		finally
		{
			if (hhkAddRef)
			{
				hhk.DangerousRelease();
			}
		}
	}

	/// <inheritdoc cref="GetClientRect"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL GetClientRect(global::Windows.Win32.Foundation.HWND hWnd, out global::Windows.Win32.Foundation.RECT lpRect)
	{
		// Pins the out RECT so the client rectangle is written straight into the caller's
		// variable.
		fixed (global::Windows.Win32.Foundation.RECT* pclpRect = &lpRect)
		{
			return GetClientRect(hWnd, pclpRect);
		}
	}
		/// <include file='PInvoke.MapWindowPoints.xml' path='doc/members/member[@name="MapWindowPoints(Windows.Win32.Foundation.HWND,Windows.Win32.Foundation.HWND,System.Drawing.Point*,uint)"]/*' />
	public static unsafe int MapWindowPoints(global::Windows.Win32.Foundation.HWND hWndFrom, global::Windows.Win32.Foundation.HWND hWndTo, global::System.Span<global::System.Drawing.Point> lpPoints)
	{
		// An empty span pins to a null pointer, and its length becomes a cPoints of 0, so no
		// points are read or written.
		fixed (global::System.Drawing.Point* pclpPoints = &lpPoints.GetPinnableReference())
		{
			// The count comes from the span length, so every point in the span is converted in
			// place and the caller cannot pass a count that disagrees with the buffer.
			return MapWindowPoints(hWndFrom, hWndTo, pclpPoints, (uint)lpPoints.Length);
		}
	}

	/// <inheritdoc cref="GetCursorPos"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL GetCursorPos(out global::System.Drawing.Point lpPoint)
	{
		// The cursor position arrives in screen coordinates in the caller's variable.
		fixed (global::System.Drawing.Point* pclpPoint = &lpPoint)
		{
			return GetCursorPos(pclpPoint);
		}
	}

	/// <inheritdoc cref="ScreenToClient"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL ScreenToClient(global::Windows.Win32.Foundation.HWND hWnd, ref global::System.Drawing.Point lpPoint)
	{
		// The point is converted in place: the screen coordinates going in are replaced by client
		// coordinates of hWnd.
		fixed (global::System.Drawing.Point* pclpPoint = &lpPoint)
		{
			return ScreenToClient(hWnd, pclpPoint);
		}
	}
		/// <include file='PInvoke.SendInput.xml' path='doc/members/member[@name="SendInput(uint,Windows.Win32.UI.Input.KeyboardAndMouse.INPUT*,int)"]/*' />
	public static unsafe uint SendInput(global::System.Span<global::Windows.Win32.UI.Input.KeyboardAndMouse.INPUT> pInputs, int cbSize)
	{
		// The span supplies both the pointer and cInputs, so every element is sent; cbSize is
		// still separate and must be the size of one INPUT.
		fixed (global::Windows.Win32.UI.Input.KeyboardAndMouse.INPUT* pcpInputs = &pInputs.GetPinnableReference())
		{
			// The return counts events actually inserted, so a value below pInputs.Length means
			// some input was not delivered.
			return SendInput((uint)pInputs.Length, pcpInputs, cbSize);
		}
	}

	/// <inheritdoc cref="SetWinEventHook"/>
	public static global::Windows.Win32.UnhookWinEventSafeHandle SetWinEventHook(uint eventMin, uint eventMax, global::System.Runtime.InteropServices.SafeHandle hmodWinEventProc, global::Windows.Win32.UI.Accessibility.WINEVENTPROC pfnWinEventProc, uint idProcess, uint idThread, uint dwFlags)
	{
		// Same add-ref pattern around the module handle; for out-of-context hooks the module
		// handle is usually null and is passed as zero.
		bool hmodWinEventProcAddRef = false;
		try
		{
			global::Windows.Win32.Foundation.HINSTANCE hmodWinEventProc2 = default(global::Windows.Win32.Foundation.HINSTANCE);
			if (hmodWinEventProc is not null)
			{
				hmodWinEventProc.DangerousAddRef(ref hmodWinEventProcAddRef);
				hmodWinEventProc2 = (global::Windows.Win32.Foundation.HINSTANCE)hmodWinEventProc.DangerousGetHandle();
			}
			// The native hook keeps only a function pointer made from pfnWinEventProc, so the
			// caller must keep the delegate reachable while the hook exists.
			var __result = SetWinEventHook(eventMin, eventMax, hmodWinEventProc2, pfnWinEventProc, idProcess, idThread, dwFlags);
			// Wrapped with true as the second argument so disposal of the returned handle is the
			// point where the hook is removed.
			return new global::Windows.Win32.UnhookWinEventSafeHandle((nint)__result, true);
		}
		finally
		{
			if (hmodWinEventProcAddRef)
			{
				hmodWinEventProc.DangerousRelease();
			}
		}
	}

	/// <inheritdoc cref="GetKeyboardState"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL GetKeyboardState(global::System.Span<byte> lpKeyState)
	{
		// Pinning happens before the length check, but the check runs before any native call, so a
		// short span writes nothing.
		fixed (byte* pclpKeyState = &lpKeyState.GetPinnableReference())
		{
			// The native call always writes 256 bytes, so a shorter span would overrun; a longer
			// one is accepted and only its first 256 bytes change.
			if (lpKeyState.Length < 256) throw new global::System.ArgumentException();
			return GetKeyboardState(pclpKeyState);
		}
	}
		/// <include file='PInvoke.ToUnicodeEx.xml' path='doc/members/member[@name="ToUnicodeEx(uint,uint,byte*,Windows.Win32.Foundation.PWSTR,int,uint,Windows.Win32.UI.TextServices.HKL)"]/*' />
	public static unsafe int ToUnicodeEx(uint wVirtKey, uint wScanCode, global::System.ReadOnlySpan<byte> lpKeyState, global::Windows.Win32.Foundation.PWSTR pwszBuff, int cchBuff, uint wFlags, global::Windows.Win32.UI.TextServices.HKL dwhkl)
	{
		// The key-state table is only read, so a ReadOnlySpan is enough; it is pinned before the
		// size check.
		fixed (byte* pclpKeyState = &lpKeyState.GetPinnableReference())
		{
			// The native call reads one byte per virtual key, 256 in all, so shorter spans are
			// rejected with ArgumentException before translating.
			if (lpKeyState.Length < 256) throw new global::System.ArgumentException();
			// pwszBuff is a raw buffer, so cchBuff must not exceed its real capacity in
			// characters.
			return ToUnicodeEx(wVirtKey, wScanCode, pclpKeyState, pwszBuff, cchBuff, wFlags, dwhkl);
		}
	}

	/// <inheritdoc cref="ClientToScreen"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL ClientToScreen(global::Windows.Win32.Foundation.HWND hWnd, ref global::System.Drawing.Point lpPoint)
	{
		// The point is rewritten in place, from hWnd's client coordinates to screen coordinates.
		fixed (global::System.Drawing.Point* pclpPoint = &lpPoint)
		{
			return ClientToScreen(hWnd, pclpPoint);
		}
	}

	/// <inheritdoc cref="GetGUIThreadInfo"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL GetGUIThreadInfo(uint idThread, ref global::Windows.Win32.UI.WindowsAndMessaging.GUITHREADINFO pgui)
	{
		// The structure is pinned and filled in place, so the caller sets cbSize beforehand and
		// reads the focus, active and caret fields afterward.
		fixed (global::Windows.Win32.UI.WindowsAndMessaging.GUITHREADINFO* pcpgui = &pgui)
		{
			return GetGUIThreadInfo(idThread, pcpgui);
		}
	}

	/// <inheritdoc cref="RegisterWindowMessage"/>
	public static unsafe uint RegisterWindowMessage(string? lpString)
	{
		// A null string becomes a null pointer, which the native call rejects by returning 0.
		fixed (char* pclpString = lpString)
		{
			return RegisterWindowMessage(pclpString);
		}
	}

	/// <inheritdoc cref="GetMonitorInfo"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL GetMonitorInfo(global::Windows.Win32.Graphics.Gdi.HMONITOR hMonitor, ref global::Windows.Win32.Graphics.Gdi.MONITORINFO lpmi)
	{
		// The caller's MONITORINFO, with cbSize already set, is filled in place.
		fixed (global::Windows.Win32.Graphics.Gdi.MONITORINFO* pclpmi = &lpmi)
		{
			return GetMonitorInfo(hMonitor, pclpmi);
		}
	}

	/// <inheritdoc cref="GetLastInputInfo"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL GetLastInputInfo(ref global::Windows.Win32.UI.Input.KeyboardAndMouse.LASTINPUTINFO plii)
	{
		// The caller's LASTINPUTINFO, with cbSize already set, receives the tick count of the last
		// input.
		fixed (global::Windows.Win32.UI.Input.KeyboardAndMouse.LASTINPUTINFO* pcplii = &plii)
		{
			return GetLastInputInfo(pcplii);
		}
	}

	/// <inheritdoc cref="SetWindowRgn"/>
	public static int SetWindowRgn(global::Windows.Win32.Foundation.HWND hWnd, global::System.Runtime.InteropServices.SafeHandle hRgn, global::Windows.Win32.Foundation.BOOL bRedraw)
	{
		// Same add-ref and release pattern as the other SafeHandle overloads; `is object` is
		// simply a non-null test.
		bool hRgnAddRef = false;
		try
		{
			// A null hRgn leaves this zero, and a zero region passed to SetWindowRgn removes the
			// window's region.
			global::Windows.Win32.Graphics.Gdi.HRGN hRgn2 = default;
			if (hRgn is object)
			{
				// The reference is held only for the call; after success the system owns the
				// region, so the SafeHandle should not free it later.
				hRgn.DangerousAddRef(ref hRgnAddRef);
				hRgn2 = (global::Windows.Win32.Graphics.Gdi.HRGN)hRgn.DangerousGetHandle();
			}

			// A return of 0 means failure, in which case the region still belongs to the caller.
			return SetWindowRgn(hWnd, hRgn2, bRedraw);
		}
		finally
		{
			if (hRgnAddRef)
			{
				hRgn.DangerousRelease();
			}
		}
	}

	/// <inheritdoc cref="WinHttpGetProxyForUrl"/>
	public static unsafe global::Windows.Win32.Foundation.BOOL WinHttpGetProxyForUrl(void* hSession, string lpcwszUrl, ref global::Windows.Win32.Networking.WinHttp.WINHTTP_AUTOPROXY_OPTIONS pAutoProxyOptions, ref global::Windows.Win32.Networking.WinHttp.WINHTTP_PROXY_INFO pProxyInfo)
	{
		// All three pins are taken together, so the URL and both structures stay fixed for the
		// whole native call; the URL is not nullable, unlike the strings in WinHttpOpen.
		fixed (char* pclpcwszUrl = lpcwszUrl)
		fixed (global::Windows.Win32.Networking.WinHttp.WINHTTP_AUTOPROXY_OPTIONS* pcpAutoProxyOptions = &pAutoProxyOptions)
		fixed (global::Windows.Win32.Networking.WinHttp.WINHTTP_PROXY_INFO* pcpProxyInfo = &pProxyInfo)
		{
			// pProxyInfo is filled in place, and any strings WinHTTP places in it are allocated by
			// WinHTTP for the caller to free.
			return WinHttpGetProxyForUrl(hSession, pclpcwszUrl, pcpAutoProxyOptions, pcpProxyInfo);
		}
	}

	/// <inheritdoc cref="WinHttpOpen"/>
	public static unsafe void* WinHttpOpen(string? pszAgentW, global::Windows.Win32.Networking.WinHttp.WINHTTP_ACCESS_TYPE dwAccessType, string? pszProxyW, string? pszProxyBypassW, uint dwFlags)
	{
		// Each null string is pinned to a null pointer, so, for example, a null pszProxyW passes
		// no explicit proxy.
		fixed (char* pclpszProxyBypassW = pszProxyBypassW)
		fixed (char* pclpszProxyW = pszProxyW)
		fixed (char* pclpszAgentW = pszAgentW)
		{
			// The session pointer is returned as-is; null signals failure, and a non-null session
			// must eventually go to WinHttpCloseHandle.
			return WinHttpOpen(pclpszAgentW, dwAccessType, pclpszProxyW, pclpszProxyBypassW, dwFlags);
		}
	}
}
