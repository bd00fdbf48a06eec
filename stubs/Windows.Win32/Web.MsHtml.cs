// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here). A COM interface keeps
// its methods, in vtable order, up to the last one the code calls.
using global::System.CodeDom.Compiler;
using global::System.Runtime.InteropServices;
using global::Windows.Win32.Foundation;
using global::Windows.Win32.System.Com;
using global::Windows.Win32.System.Ole;
using global::Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32.Web.MsHtml
{
	/// <summary>IDocHostUIHandler (mshtmhst.h).</summary>
	[ComImport]
	[Guid("BD3F23C0-D43E-11CF-893B-00A0C90A90AC")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IDocHostUIHandler
	{
		[PreserveSig]
		unsafe HRESULT ShowContextMenu(uint dwID, global::System.Drawing.Point* ppt, [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved);

		[PreserveSig]
		unsafe HRESULT GetHostInfo(DOCHOSTUIINFO* pInfo);

		[PreserveSig]
		HRESULT ShowUI(uint dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc);

		[PreserveSig]
		HRESULT HideUI();

		[PreserveSig]
		HRESULT UpdateUI();

		[PreserveSig]
		HRESULT EnableModeless(BOOL fEnable);

		[PreserveSig]
		HRESULT OnDocWindowActivate(BOOL fActivate);

		[PreserveSig]
		HRESULT OnFrameWindowActivate(BOOL fActivate);

		[PreserveSig]
		unsafe HRESULT ResizeBorder(RECT* prcBorder, IOleInPlaceUIWindow pUIWindow, BOOL fRameWindow);

		[PreserveSig]
		unsafe HRESULT TranslateAccelerator(MSG* lpMsg, global::System.Guid* pguidCmdGroup, uint nCmdID);

		[PreserveSig]
		unsafe HRESULT GetOptionKeyPath(PWSTR* pchKey, uint dw);

		[PreserveSig]
		HRESULT GetDropTarget(IDropTarget pDropTarget, out IDropTarget ppDropTarget);

		[PreserveSig]
		HRESULT GetExternal([MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);

		[PreserveSig]
		unsafe HRESULT TranslateUrl(uint dwTranslate, PWSTR pchURLIn, PWSTR* ppchURLOut);
	}

	/// <summary>DOCHOSTUIINFO (mshtmhst.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct DOCHOSTUIINFO
	{
		public uint cbSize;

		public uint dwFlags;

		public uint dwDoubleClick;

		public PWSTR pchHostCss;

		public PWSTR pchHostNS;
	}
}
