// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here).
using global::System.CodeDom.Compiler;

namespace Windows.Win32
{
	/// <summary>Owns an HWINEVENTHOOK (SetWinEventHook) and releases it through UnhookWinEvent.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public class UnhookWinEventSafeHandle : global::System.Runtime.InteropServices.SafeHandle
	{
		private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

		public UnhookWinEventSafeHandle(nint preexistingHandle, bool ownsHandle = true)
			: base(INVALID_HANDLE_VALUE, ownsHandle)
		{
			this.SetHandle(preexistingHandle);
		}

		public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

		protected override bool ReleaseHandle() => PInvoke.UnhookWinEvent((global::Windows.Win32.UI.Accessibility.HWINEVENTHOOK)this.handle);
	}

	/// <summary>Owns an HHOOK (SetWindowsHookEx) and releases it through UnhookWindowsHookEx.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public class UnhookWindowsHookExSafeHandle : global::System.Runtime.InteropServices.SafeHandle
	{
		private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

		public UnhookWindowsHookExSafeHandle(nint preexistingHandle, bool ownsHandle = true)
			: base(INVALID_HANDLE_VALUE, ownsHandle)
		{
			this.SetHandle(preexistingHandle);
		}

		public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

		protected override bool ReleaseHandle() => PInvoke.UnhookWindowsHookEx((global::Windows.Win32.UI.WindowsAndMessaging.HHOOK)this.handle);
	}

	/// <summary>Owns a GDI object (e.g. an HRGN from CreateRectRgn) and releases it through DeleteObject.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public class DeleteObjectSafeHandle : global::System.Runtime.InteropServices.SafeHandle
	{
		private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

		public DeleteObjectSafeHandle(nint preexistingHandle, bool ownsHandle = true)
			: base(INVALID_HANDLE_VALUE, ownsHandle)
		{
			this.SetHandle(preexistingHandle);
		}

		public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

		protected override bool ReleaseHandle() => PInvoke.DeleteObject((global::Windows.Win32.Graphics.Gdi.HGDIOBJ)this.handle);
	}
}
