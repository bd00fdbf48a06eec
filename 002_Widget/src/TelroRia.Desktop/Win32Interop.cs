using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Windows.Win32.Foundation;

internal static class Win32Interop {
	internal static class Shell32 {
		[DllImport("shell32.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		[SuppressUnmanagedCodeSecurity]
		public static extern BOOL Shell_NotifyIconW (NIM dwMessage, ref NOTIFYICONDATAW lpData);

		[StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public unsafe struct NOTIFYICONDATAW
		{
			public uint cbSize;
			public nint hWnd;
			public uint uID;

			public NIF uFlags;
			public uint uCallbackMessage;
			public nint hIcon;

			private unsafe Span<char> szTip {
				get {
					fixed (char* ptr = _szTip)
						return new Span<char> (ptr, 128);
				}
			}

			public fixed char _szTip[128];

			public uint dwState;
			public uint dwStateMask;

			private unsafe Span<char> szInfo {
				get {
					fixed (char* ptr = _szInfo)
						return new Span<char> (ptr, 256);
				}
			}

			public fixed char _szInfo[256];
			public uint uTimeoutOrVersion;

			private unsafe Span<char> szInfoTitle {
				get {
					fixed (char* ptr = _szInfoTitle)
						return new Span<char> (ptr, 64);
				}
			}

			public fixed char _szInfoTitle[64];

			public NIIF dwInfoFlags;
			public Guid guidItem;
			private nint hBalloonIcon;

			public ReadOnlySpan<char> Tip {
				get => SpanHelpers.SliceAtFirstNull (szTip);
				set => SpanHelpers.CopyAndTerminate (value, szTip);
			}

			public ReadOnlySpan<char> Info {
				get => SpanHelpers.SliceAtFirstNull (szInfo);
				set => SpanHelpers.CopyAndTerminate (value, szInfo);
			}

			public ReadOnlySpan<char> InfoTitle {
				get => SpanHelpers.SliceAtFirstNull (szInfoTitle);
				set => SpanHelpers.CopyAndTerminate (value, szInfoTitle);
			}
		}

		[Flags]
		public enum NIF : uint {
			MESSAGE = 0x00000001,
			ICON = 0x00000002,
			TIP = 0x00000004,
			STATE = 0x00000008,
			INFO = 0x00000010,
			GUID = 0x00000020,
			REALTIME = 0x00000040,  // for vista & later
			SHOWTIP = 0x00000080    // for vista & later
		}

		public enum NIM : uint {
			ADD = 0x00000000,
			MODIFY = 0x00000001,
			DELETE = 0x00000002,
			SETFOCUS = 0x00000003,
			SETVERSION = 0x00000004
		}

		[Flags]
		public enum NIIF : uint {
			/// <summary>
			/// No icon.
			/// </summary>
			NONE = 0x00000000,
			/// <summary>
			/// An information icon.
			/// </summary>
			INFO = 0x00000001,
			/// <summary>
			/// A warning icon.
			/// </summary>
			WARNING = 0x00000002,
			/// <summary>
			/// An error icon.
			/// </summary>
			ERROR = 0x00000003,
			/// <summary>
			/// Windows XP Service Pack 2 (SP2) and later. The icon specified by the <b>hIcon</b> member.
			/// </summary>
			USER = 0x00000004,
			/// <summary>
			/// Mask to get icons
			/// </summary>
			ICON_MASK = 0x0f,
			/// <summary>
			/// Windows XP Service Pack 2 (SP2) and later. 
			/// Do not play the associated sound. Applies only to balloon ToolTips.
			/// </summary>
			NOSOUND = 0x00000010,
			/// <summary>
			/// Windows Vista and later. The large version of the icon should be used as the notification icon. 
			/// This corresponds to the icon with dimensions <see cref="SystemInformation.IconSize"/>.
			/// </summary>
			/// <remarks>
			/// If this flag is not set, the icon with dimensions <see cref="SystemInformation.SmallIconSize"/> is used.
			/// See the Remarks section in <see cref="NOTIFYICONDATAW"/>.
			/// </remarks>
			LARGE_ICON = 0x00000020,
			/// <summary>
			/// Windows Vista and later. This flag causes the notification to be suppressed if the "Do not disturb" option 
			/// is set in Shell Settings, or if the current time is within the quiet hours period specified by the user. 
			/// This flag is most appropriate for software that generates updates periodically, as disruption in 
			/// the user's focus can be prevented by observing the user's quiet hours. See the section 
			/// Suppressing Notifications During Quiet Hours for more details.
			/// </summary>
			RESPECT_QUIET_TIME = 0x00000080
		}
	}
}
