/*
 * Adapts a WPF DispatcherTimer to IDispatcherTimer, forwarding each member straight to the wrapped
 * timer.
 */
using System;
using System.Windows.Threading;

namespace MelmeFen.Utils;

internal class WpfTimer : IDispatcherTimer, IDisposable
{
    private readonly DispatcherTimer _timer;

    public WpfTimer(DispatcherPriority priority)
    {
        _timer = new DispatcherTimer();
    }

    public bool IsEnabled
    {
        get => _timer.IsEnabled;
        set => _timer.IsEnabled = value;
    }

    public TimeSpan Interval
    {
        // The TimeSpan is passed through unchanged, with no millisecond rounding.
        get => _timer.Interval;
        set => _timer.Interval = value;
    }

    public event EventHandler Tick
    {
        add => _timer.Tick += value;
        remove => _timer.Tick -= value;
    }

    public void Start()
    {
        _timer.Start();
    }

    public void Stop()
    {
        _timer.Stop();
    }

    public void Dispose()
    {
        // DispatcherTimer has no Dispose of its own, so disposing here only stops the timer, and
        // it can be started again afterwards.
        Stop();
    }
}
