/*
 * Delays an action by an interval and restarts the wait on each call: Debounce stops the pending
 * one-shot timer and starts a new one, and Dispose stops further scheduling.
 */
using System;
using System.Timers;


namespace MelmeFen.Utils
{
    public class Debouncer : IDisposable
    {
        private Timer _timer;
        private bool _disposed;

        public void Debounce(int interval, Action<object> action, object param = null)
        {
            if (_disposed)
            {
                return;
            }

            _timer?.Stop();
            _timer = null;
            _timer = new Timer(interval);

            _timer.Elapsed += (s, e) =>
            {
                // The handler reads the shared field, not its own timer; if that field is null,
                // Dispose or an earlier elapsed handler cleared it, and the action is skipped.
                if(_timer == null)
                {
                    return;
                }
                _timer?.Stop();
                _timer = null;
                action.Invoke(param);
            };

            _timer.AutoReset = false;
            _timer.Start();
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _timer?.Dispose();
                _timer = null;
                _disposed = true;
            }
        }
    }
}
