using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AutomationCommon
{
    /// <summary>
    /// Helpers for WinEvent hooks (SetWinEventHook).
    /// </summary>
    public static class WinEventHelper
    {
        /// <summary>
        /// Keeps a WinEvent callback delegate alive for a while after its hooks were removed.
        /// </summary>
        /// <remarks>
        /// Out-of-context events that were queued before UnhookWinEvent are still delivered to the callback when the
        /// hooking thread next pumps messages. If the delegate had been collected by then, the native thunk would call
        /// into freed memory; holding it for some seconds lets those events drain first.
        /// </remarks>
        /// <param name="callback">The callback passed to SetWinEventHook (a WINEVENTPROC); nothing is done when null.</param>
        public static void DelayGC(Delegate callback)
        {
            if (callback == null)
            {
                return;
            }

            lock (_Pending)
            {
                _Pending.Add(callback);
            }

            Task.Delay(Delay).ContinueWith(_ =>
            {
                lock (_Pending)
                {
                    _Pending.Remove(callback);
                }
            }, TaskScheduler.Default);
        }

        private static readonly TimeSpan Delay = TimeSpan.FromSeconds(10);

        private static readonly List<Delegate> _Pending = new List<Delegate>();
    }
}
