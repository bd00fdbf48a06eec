/*
 * Runs a callback repeatedly on a one-shot timer that is re-armed only after the callback
 * finishes, so runs of one job never overlap. The constructor starts the first countdown at once.
 * The async callback is used if present; otherwise the synchronous one runs. Exceptions from
 * either callback are swallowed. The cycle ends when the token is cancelled or Dispose is called.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using log4net;

namespace MelmeFen.Utils;

public class TimerJob : IDisposable
{
    private readonly string _taskName;
    private readonly string _documentName;
    private readonly int _intervalMilliseconds;
    private readonly CancellationToken _cancellationToken;
    private readonly Action<CancellationToken> _callback;
    private readonly Func<CancellationToken, Task> _asyncCallback;

    private System.Timers.Timer _timer;
    private bool _disposed;

    public TimerJob(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Action<CancellationToken> callback) : this(taskName, documentName, intervalMilliseconds, cancellationToken, callback, null)
    {
    }

    public TimerJob(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Func<CancellationToken, Task> callback) : this(taskName, documentName, intervalMilliseconds, cancellationToken, null, callback)
    {
    }

    public TimerJob(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Action<CancellationToken> callback, Func<CancellationToken, Task> asyncCallback)
    {
        _taskName = taskName;
        _documentName = documentName;
        _intervalMilliseconds = intervalMilliseconds;
        _cancellationToken = cancellationToken;
        _callback = callback;
        _asyncCallback = asyncCallback;
        Start();
        _disposed = false;
    }

    private void Start()
    {
        _timer = new System.Timers.Timer(_intervalMilliseconds);

        _timer.Elapsed += OnElapsed;
        // Fires once per Start, so the interval counts from the end of the previous run: with 1000
        // ms and a callback taking 300 ms, the next run starts about 1300 ms after the previous
        // one started.
        _timer.AutoReset = false;
        _timer.Start();
    }

    private async void OnElapsed(object sender, ElapsedEventArgs e)
    {
        // Leaves the handler early if the timer has already been cleared.
        if (_timer == null) return;

        _timer?.Dispose();
        _timer = null;
        
        try
        {
            // Skips the callback once cancellation has been requested.
            if (!_cancellationToken.IsCancellationRequested)
            {
                if (_asyncCallback != null)
                {
                    await _asyncCallback(_cancellationToken);
                }
                else
                {
                    _callback(_cancellationToken);
                }
            }
        }
        catch
        {
        }

        // Re-arms only while the job is neither cancelled nor disposed, so either one stops the
        // loop after the current run.
        if (!_cancellationToken.IsCancellationRequested && !_disposed)
        {
            Start();
        }
    }

    public void Dispose()
    {
        _disposed = true;
        _timer?.Dispose();
    }
}
