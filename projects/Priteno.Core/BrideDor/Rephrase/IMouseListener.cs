using System;
using System.Drawing;

namespace BrideDor.Rephrase
{
    /// <summary>
    /// Reports where the mouse moves on the screen while started.
    /// </summary>
    public interface IMouseListener
    {
        event EventHandler<Point> MouseMove;

        void Start();

        void Stop();
    }

    public interface IMouseListenerFactory
    {
        IMouseListener GetListener();
    }
}
