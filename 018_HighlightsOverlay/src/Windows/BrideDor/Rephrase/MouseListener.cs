/*
 * Turns raw-input mouse-move notifications into MouseMove events that carry the cursor's screen
 * position, read with GetCursorPos. Start subscribes and Stop unsubscribes; _enabled drops any
 * notification that arrives after Stop.
 */
using MelmeFen.Utils;
using System;
using System.Drawing;
using Windows.Win32;

namespace BrideDor.Rephrase
{
    internal class MouseListener : IMouseListener
    {
        public event EventHandler<Point> MouseMove;

        private bool _enabled;

        public void Start()
        {
            _enabled = true;
            RawInputManager.Current.MouseMove += OnRawInputMouseMove;
        }

        public void Stop()
        {
            _enabled = false;
            RawInputManager.Current.MouseMove -= OnRawInputMouseMove;
        }

        private void OnRawInputMouseMove(object sender, EventArgs e)
        {
            if (!_enabled)
            {
                return;
            }

            // The local copy keeps the handler from becoming null between the check and the call.
            // The event is skipped when GetCursorPos fails.
            var eventHandler = MouseMove;
            if (eventHandler != null && PInvoke.GetCursorPos(out var point))
            {
                eventHandler(this, point);
            }
        }
    }
}
