using System;

namespace MelmeFen.Utils
{
    // So we can replace all the dispatcher timers with mock timers in tests
    public interface IDispatcherTimer : IDisposable
    {
        bool IsEnabled { get; set; }
        TimeSpan Interval { get; set; }
        event EventHandler Tick;
        void Start();
        void Stop();
    }
}
