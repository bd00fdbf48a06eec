using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace PRITENO.UI.Automation
{
	using Icon = System.Drawing.Icon;

	/// <summary>
	/// A notification-area (tray) icon over Shell_NotifyIcon, identified by a Guid (so that Windows keeps its place and
	/// <c>Shell_NotifyIconGetRect</c> can find it). Clicks come back through a hidden window; a right click, or
	/// <see cref="ShowContextMenu"/>, opens <see cref="ContextMenuStrip"/> at the cursor.
	/// </summary>
	public sealed class NotifyIcon : IDisposable
	{
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_LBUTTONDBLCLK = 0x0203;
		private const int WM_RBUTTONUP = 0x0205;
		private const int CallbackMessage = 0x0400 + 1024; // WM_USER + 1024

		private const uint NIM_ADD = 0, NIM_MODIFY = 1, NIM_DELETE = 2;
		private const uint NIF_MESSAGE = 0x01, NIF_ICON = 0x02, NIF_TIP = 0x04, NIF_GUID = 0x20;

		private readonly Guid _guid;
		private readonly CallbackWindow _window;
		private Icon _icon;
		private string _text = string.Empty;
		private bool _visible;

		public NotifyIcon(Guid guid)
		{
			_guid = guid;
			_window = new CallbackWindow(this);
		}

		public event MouseEventHandler MouseClick;
		public event MouseEventHandler MouseDoubleClick;

		public ContextMenuStrip ContextMenuStrip { get; set; }

		public Icon Icon
		{
			get { return _icon; }
			set
			{
				_icon = value;
				Update(NIM_MODIFY);
			}
		}

		public string Text
		{
			get { return _text; }
			set
			{
				_text = value ?? string.Empty;
				Update(NIM_MODIFY);
			}
		}

		/// <summary>Whether the icon is in the notification area; setting true adds it, which can fail (then it stays false).</summary>
		public bool Visible
		{
			get { return _visible; }
			set
			{
				if(value != _visible)
				{
					_visible = value ? Update(NIM_ADD, true) : !Update(NIM_DELETE, true);
				}
			}
		}

		public void ShowContextMenu()
		{
			var menu = ContextMenuStrip;
			if(menu != null)
			{
				// The menu closes on a click elsewhere only if its owner window is in the foreground.
				PInvoke.SetForegroundWindow(new HWND(_window.Handle));
				PInvoke.GetCursorPos(out var position);
				menu.Show(position);
			}
		}

		public void Dispose()
		{
			Visible = false;
			_window.DestroyHandle();
		}

		private bool Update(uint message, bool force = false)
		{
			if(!_visible && !force)
			{
				return false;
			}

			var data = new NOTIFYICONDATAW
			{
				cbSize = (uint)Marshal.SizeOf(typeof(NOTIFYICONDATAW)),
				hWnd = _window.Handle,
				uFlags = NIF_MESSAGE | NIF_TIP | NIF_GUID | (_icon != null ? NIF_ICON : 0),
				uCallbackMessage = CallbackMessage,
				hIcon = _icon?.Handle ?? IntPtr.Zero,
				szTip = _text.Length > 127 ? _text.Substring(0, 127) : _text,
				guidItem = _guid
			};
			return Shell_NotifyIcon(message, ref data);
		}

		private void OnCallback(int mouseMessage)
		{
			switch(mouseMessage)
			{
				case WM_LBUTTONUP:
					MouseClick?.Invoke(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
					break;
				case WM_LBUTTONDBLCLK:
					MouseDoubleClick?.Invoke(this, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
					break;
				case WM_RBUTTONUP:
					MouseClick?.Invoke(this, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
					ShowContextMenu();
					break;
			}
		}

		private sealed class CallbackWindow : NativeWindow
		{
			private readonly NotifyIcon _owner;

			public CallbackWindow(NotifyIcon owner)
			{
				_owner = owner;
				CreateHandle(new CreateParams());
			}

			protected override void WndProc(ref Message m)
			{
				if(m.Msg == CallbackMessage)
				{
					_owner.OnCallback((int)m.LParam);
					return;
				}
				base.WndProc(ref m);
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct NOTIFYICONDATAW
		{
			public uint cbSize;
			public IntPtr hWnd;
			public uint uID;
			public uint uFlags;
			public uint uCallbackMessage;
			public IntPtr hIcon;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string szTip;
			public uint dwState;
			public uint dwStateMask;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string szInfo;
			public uint uVersion;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string szInfoTitle;
			public uint dwInfoFlags;
			public Guid guidItem;
			public IntPtr hBalloonIcon;
		}

		[DllImport("shell32.dll", EntryPoint = "Shell_NotifyIconW", CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool Shell_NotifyIcon(uint message, ref NOTIFYICONDATAW data);
	}
}
