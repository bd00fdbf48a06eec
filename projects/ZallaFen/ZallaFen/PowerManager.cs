using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZallaFen
{
    /// <summary>Whether the user is at the computer, as Windows reports it (GUID_SESSION_USER_PRESENCE).</summary>
    public enum UserPresenceStatus
    {
        Unknown,
        Present,
        Absent
    }

    /// <summary>
    /// Tells whether the user is present. The first read registers for Windows' user-presence notifications
    /// on a message-only window of the calling thread, which must pump messages (the UI thread).
    /// </summary>
    public static class PowerManager
    {
        private static PresenceWindow _window;
        private static UserPresenceStatus _status = UserPresenceStatus.Unknown;

        public static event EventHandler UserPresenceStatusChanged;

        public static UserPresenceStatus UserPresenceStatus
        {
            get
            {
                _window ??= new PresenceWindow();
                return _status;
            }
        }

        private sealed class PresenceWindow : NativeWindow
        {
            private const int WM_POWERBROADCAST = 0x0218;
            private const int PBT_POWERSETTINGCHANGE = 0x8013;
            private static readonly Guid GUID_SESSION_USER_PRESENCE = new Guid("3C0F4548-C03F-4c4d-B9F2-237EDE686376");

            public PresenceWindow()
            {
                CreateHandle(new CreateParams { Parent = new IntPtr(-3) }); // HWND_MESSAGE
                var guid = GUID_SESSION_USER_PRESENCE;
                RegisterPowerSettingNotification(Handle, ref guid, 0); // DEVICE_NOTIFY_WINDOW_HANDLE
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_POWERBROADCAST && m.WParam.ToInt32() == PBT_POWERSETTINGCHANGE && m.LParam != IntPtr.Zero)
                {
                    // POWERBROADCAST_SETTING: GUID PowerSetting; DWORD DataLength; DWORD Data (0 = present, 2 = inactive).
                    var setting = (Guid)Marshal.PtrToStructure(m.LParam, typeof(Guid));
                    if (setting == GUID_SESSION_USER_PRESENCE)
                    {
                        var data = Marshal.ReadInt32(m.LParam, 20);
                        var status = data == 0 ? UserPresenceStatus.Present : UserPresenceStatus.Absent;
                        if (status != _status)
                        {
                            _status = status;
                            UserPresenceStatusChanged?.Invoke(null, EventArgs.Empty);
                        }
                    }
                }

                base.WndProc(ref m);
            }

            [DllImport("user32.dll", SetLastError = true)]
            private static extern IntPtr RegisterPowerSettingNotification(IntPtr hRecipient, ref Guid powerSettingGuid, int flags);
        }
    }
}
