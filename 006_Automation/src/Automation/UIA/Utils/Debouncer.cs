/*
 * Runs an action once after a quiet interval: each Debounce call replaces the pending timer, so
 * only the latest call's action and parameter fire. For example, calls at 0 ms and 100 ms with an
 * interval of 300 run the action once, near 400 ms. The action runs on a thread-pool thread, and
 * calls made after Dispose are ignored.
 */
using CalnoVex;
using System;
using System.Timers;
using Timer = System.Timers.Timer;

namespace UIAText.Utils
{
    internal class Debouncer : IDisposable
    {
        private Timer _timer;
        private bool _disposed;
        public void Debounce(int interval, Action<object> action, object param = null)
        {
            if (this._disposed)
            {
                return;
            }

            _timer?.Stop();
            _timer = null;
            _timer = new Timer(interval);
            _timer.Elapsed += (s, e) =>
            {
                if (_timer != null)
                {
                    _timer?.Stop();
                    _timer = null;
                    action(param);
                }
            };
            _timer.AutoReset = false;
            _timer.Start();
        }

        public void Dispose()
        {
            if (!this._disposed)
            {
                _timer?.Dispose();
                _timer = null;
                this._disposed = true; 
            }
        }
    }
}
