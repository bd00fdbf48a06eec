using System;
using System.ComponentModel;

namespace MelmeFen.Utils
{
    /// <summary>
    /// Extended mouse wheel event arguments for <see cref="RealTimeProofreader"/>.
    /// </summary>
    public class RawInputMouseWheelEventArgs : HandledEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RawInputMouseWheelEventArgs"/> class.
        /// </summary>
        /// <param name="hwnd">The window handle of the event.</param>
        public RawInputMouseWheelEventArgs(IntPtr hwnd)
        {
            this.Hwnd = hwnd;
        }

        /// <summary>
        /// The window handle of the event.
        /// </summary>
        public IntPtr Hwnd { get; }
    }
}
