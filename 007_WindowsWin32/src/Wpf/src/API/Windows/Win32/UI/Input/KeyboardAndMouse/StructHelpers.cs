using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32.UI.Input.KeyboardAndMouse
{
    /// <inheritdoc cref="INPUT"/>
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    [StructLayout(LayoutKind.Sequential)]
    public struct INPUT
    {
        public INPUT_TYPE type;

        public INPUT._Anonymous_e__Union Anonymous;

        /// <summary>
        /// Initializes a new instance of the <see cref="INPUT" /> struct with all the necessary fields for a mouse input.
        /// </summary>
        /// <param name="mouseInput">The data for the mouse event.</param>
        /// <returns>A new instance of the <see cref="INPUT" /> struct configured for mouse input.</returns>
        public static INPUT MouseInput(MOUSEINPUT mouseInput) => new INPUT { type = INPUT_TYPE.INPUT_MOUSE, Anonymous = new INPUT._Anonymous_e__Union { mi = mouseInput } };

        /// <summary>
        /// Initializes a new instance of the <see cref="INPUT" /> struct with all the necessary fields for a keyboard input.
        /// </summary>
        /// <param name="keyboardInput">The data for the keyboard event.</param>
        /// <returns>A new instance of the <see cref="INPUT" /> struct configured for keyboard input.</returns>
        public static INPUT KeyboardInput(KEYBDINPUT keyboardInput) => new INPUT { type = INPUT_TYPE.INPUT_KEYBOARD, Anonymous = new INPUT._Anonymous_e__Union { ki = keyboardInput } };

        /// <summary>
        /// Initializes a new instance of the <see cref="INPUT" /> struct with all the necessary fields for a hardware input.
        /// </summary>
        /// <param name="hardwareInput">The data for the hardware event.</param>
        /// <returns>A new instance of the <see cref="INPUT" /> struct configured for hardware input.</returns>
        public static INPUT HardwareInput(HARDWAREINPUT hardwareInput) => new INPUT { type = INPUT_TYPE.INPUT_HARDWARE, Anonymous = new INPUT._Anonymous_e__Union { hi = hardwareInput } };

        /// <inheritdoc cref="INPUT._Anonymous_e__Union"/>
        [StructLayout(LayoutKind.Explicit)]
        [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
        public struct _Anonymous_e__Union
        {
            [FieldOffset(0)]
            public MOUSEINPUT mi;

            [FieldOffset(0)]
            public KEYBDINPUT ki;

            [FieldOffset(0)]
            public HARDWAREINPUT hi;
        }
    }
}
