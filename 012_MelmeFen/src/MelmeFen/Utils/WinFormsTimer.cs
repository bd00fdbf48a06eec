/*
 * Adapts a Windows Forms timer to IDispatcherTimer, forwarding the enabled state, interval, Tick
 * subscriptions, start and stop.
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;

namespace MelmeFen.Utils;

internal class WinFormsTimer : IDispatcherTimer, IDisposable
{
    private readonly System.Windows.Forms.Timer _timer;

    public WinFormsTimer()
    {
        _timer = new System.Windows.Forms.Timer();
    }

    public bool IsEnabled
    {
        get => _timer.Enabled;
        set => _timer.Enabled = value;
    }

    public TimeSpan Interval
    {
        get => TimeSpan.FromMilliseconds(_timer.Interval);
        // The cast drops fractional milliseconds, so 1.9 ms becomes 1; Windows Forms rejects
        // values below 1.
        set => _timer.Interval = (int)value.TotalMilliseconds;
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
        _timer.Dispose();
    }
}
