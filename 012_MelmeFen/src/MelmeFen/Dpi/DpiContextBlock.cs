/*
 * Switches the calling thread's DPI awareness context on construction and restores the previous
 * one on Dispose, for use in a using block; the _disposed flag limits restoring to once.
 */
using System;
using Windows.Win32.UI.HiDpi;

namespace MelmeFen.Dpi
{
    public class DpiContextBlock : IDisposable
    {
        private readonly DPI_AWARENESS_CONTEXT _resetContext;
        private bool _disposed;

        public DpiContextBlock(DPI_AWARENESS_CONTEXT contextSwitchTo)
        {
            // On unsupported systems this stores the zero handle, which Dispose passes back.
            _resetContext = DpiContext.CrossOsSetThreadDpiAwarenessContext(contextSwitchTo);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    DpiContext.CrossOsSetThreadDpiAwarenessContext(_resetContext);
                }
            }

            _disposed = true;
        }
    }
}
