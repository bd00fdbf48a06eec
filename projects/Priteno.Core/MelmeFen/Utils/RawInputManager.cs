using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace MelmeFen.Utils
{
    /// <summary>
    /// Reports the keyboard and mouse input of the whole desktop, whichever program has the focus, through Windows'
    /// raw input: a message-only window on its own thread receives WM_INPUT. The events are raised on that thread.
    /// </summary>
    public sealed class RawInputManager
    {
        private static readonly Lazy<RawInputManager> _current = new Lazy<RawInputManager>(() => new RawInputManager());

        private RawInputManager()
        {
            var thread = new Thread(() =>
            {
                using (var window = new InputWindow(this))
                {
                    Application.Run();
                }
            })
            {
                IsBackground = true,
                Name = "Raw Input"
            };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static RawInputManager Current => _current.Value;

        public event EventHandler<RawInputKeyboardEventArgs> KeyDown;

        public event EventHandler<RawInputMouseEventArgs> MouseMove;

        public event EventHandler<RawInputMouseEventArgs> MouseLeftButtonDown;

        public event EventHandler<RawInputMouseEventArgs> MouseLeftButtonUp;

        public event EventHandler<RawInputMouseEventArgs> MouseRightButtonDown;

        private void OnInput(IntPtr hRawInput)
        {
            var headerSize = (uint)Marshal.SizeOf<RAWINPUTHEADER>();
            uint size = 0;
            GetRawInputData(hRawInput, RID_INPUT, IntPtr.Zero, ref size, headerSize);
            var buffer = Marshal.AllocHGlobal((int)size);
            try
            {
                if (GetRawInputData(hRawInput, RID_INPUT, buffer, ref size, headerSize) != size)
                {
                    return;
                }

                var header = Marshal.PtrToStructure<RAWINPUTHEADER>(buffer);
                var data = buffer + (int)headerSize;
                if (header.dwType == RIM_TYPEKEYBOARD)
                {
                    var keyboard = Marshal.PtrToStructure<RAWKEYBOARD>(data);
                    if ((keyboard.Flags & RI_KEY_BREAK) == 0)
                    {
                        KeyDown?.Invoke(this, new RawInputKeyboardEventArgs(keyboard.VKey));
                    }
                }
                else if (header.dwType == RIM_TYPEMOUSE)
                {
                    OnMouseInput(Marshal.PtrToStructure<RAWMOUSE>(data));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private void OnMouseInput(RAWMOUSE mouse)
        {
            if (!PInvoke.GetCursorPos(out var screenLocation))
            {
                return;
            }

            var hwnd = PInvoke.WindowFromPoint(screenLocation);
            var location = screenLocation;
            PInvoke.ScreenToClient(hwnd, ref location);
            var buttons = mouse.usButtonFlags;

            Raise(MouseMove, mouse.lLastX != 0 || mouse.lLastY != 0);
            Raise(MouseLeftButtonDown, (buttons & RI_MOUSE_LEFT_BUTTON_DOWN) != 0);
            Raise(MouseLeftButtonUp, (buttons & RI_MOUSE_LEFT_BUTTON_UP) != 0);
            Raise(MouseRightButtonDown, (buttons & RI_MOUSE_RIGHT_BUTTON_DOWN) != 0);

            void Raise(EventHandler<RawInputMouseEventArgs> handler, bool happened)
            {
                if (happened)
                {
                    handler?.Invoke(this, new RawInputMouseEventArgs(hwnd, location, screenLocation));
                }
            }
        }

        private sealed class InputWindow : NativeWindow, IDisposable
        {
            private readonly RawInputManager _owner;

            public InputWindow(RawInputManager owner)
            {
                _owner = owner;
                CreateHandle(new CreateParams { Parent = (IntPtr)HWND.HWND_MESSAGE.Value });

                var devices = new[]
                {
                    new RAWINPUTDEVICE { usUsagePage = 1, usUsage = 2, dwFlags = RIDEV_INPUTSINK, hwndTarget = Handle },
                    new RAWINPUTDEVICE { usUsagePage = 1, usUsage = 6, dwFlags = RIDEV_INPUTSINK, hwndTarget = Handle },
                };
                if (!RegisterRawInputDevices(devices, (uint)devices.Length, (uint)Marshal.SizeOf<RAWINPUTDEVICE>()))
                {
                    throw new Win32Exception();
                }
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == PInvoke.WM_INPUT)
                {
                    _owner.OnInput(m.LParam);
                }

                base.WndProc(ref m);
            }

            public void Dispose() => DestroyHandle();
        }

        private const uint RID_INPUT = 0x10000003;
        private const uint RIM_TYPEMOUSE = 0;
        private const uint RIM_TYPEKEYBOARD = 1;
        private const uint RIDEV_INPUTSINK = 0x100;
        private const ushort RI_KEY_BREAK = 1;
        private const ushort RI_MOUSE_LEFT_BUTTON_DOWN = 0x1;
        private const ushort RI_MOUSE_LEFT_BUTTON_UP = 0x2;
        private const ushort RI_MOUSE_RIGHT_BUTTON_DOWN = 0x4;

        [StructLayout(LayoutKind.Sequential)]
        private struct RAWINPUTDEVICE
        {
            public ushort usUsagePage;
            public ushort usUsage;
            public uint dwFlags;
            public IntPtr hwndTarget;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RAWINPUTHEADER
        {
            public uint dwType;
            public uint dwSize;
            public IntPtr hDevice;
            public IntPtr wParam;
        }

        [StructLayout(LayoutKind.Explicit)]
        private struct RAWMOUSE
        {
            [FieldOffset(0)] public ushort usFlags;
            [FieldOffset(4)] public ushort usButtonFlags;
            [FieldOffset(6)] public ushort usButtonData;
            [FieldOffset(8)] public uint ulRawButtons;
            [FieldOffset(12)] public int lLastX;
            [FieldOffset(16)] public int lLastY;
            [FieldOffset(20)] public uint ulExtraInformation;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RAWKEYBOARD
        {
            public ushort MakeCode;
            public ushort Flags;
            public ushort Reserved;
            public ushort VKey;
            public uint Message;
            public uint ExtraInformation;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] pRawInputDevices, uint uiNumDevices, uint cbSize);

        [DllImport("user32.dll")]
        private static extern uint GetRawInputData(IntPtr hRawInput, uint uiCommand, IntPtr pData, ref uint pcbSize, uint cbSizeHeader);
    }

    /// <summary>
    /// A key pressed anywhere on the desktop.
    /// </summary>
    public class RawInputKeyboardEventArgs : HandledEventArgs
    {
        public RawInputKeyboardEventArgs(int virtualKey)
        {
            VirtualKey = virtualKey;
        }

        /// <summary>The key's virtual-key code (VK_*).</summary>
        public int VirtualKey { get; }
    }

    /// <summary>
    /// A mouse event anywhere on the desktop, with the window under the cursor.
    /// </summary>
    public class RawInputMouseEventArgs : HandledEventArgs
    {
        public RawInputMouseEventArgs(nint hwnd, Point location, Point screenLocation)
        {
            Hwnd = hwnd;
            Location = location;
            ScreenLocation = screenLocation;
        }

        /// <summary>The window under the cursor.</summary>
        public nint Hwnd { get; }

        /// <summary>The cursor position in the client area of <see cref="Hwnd"/>.</summary>
        public Point Location { get; }

        public Point ScreenLocation { get; }
    }
}
