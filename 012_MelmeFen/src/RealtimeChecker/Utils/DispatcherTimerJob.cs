using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;

namespace MelmeFen.Utils
{
    /// <summary>
    /// Provides a job that executes on the UI thread at regular intervals. Used to up job priority
    /// of certain jobs that need to execute even when the UI is busy. It is very important to pass
    /// valid document name task name otherwise debugging will be impossible
    /// </summary>
    public class DispatcherTimerJob : IDisposable
    {
        private readonly string _taskName;
        private readonly string _documentName;
        private readonly TimeSpan _dueTime;
        private readonly TimeSpan _interval;
        private readonly CancellationToken _cancellationToken;

        private readonly Action<CancellationToken> _callback;
        private readonly Func<CancellationToken, Task> _asyncCallback;
        private IDispatcherTimer _timer;

        public DispatcherTimerJob(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Action<CancellationToken> callback, int? dueTimeMilliseconds = null) : this(taskName, documentName, intervalMilliseconds, cancellationToken, callback, null, dueTimeMilliseconds)
        {
        }

        public DispatcherTimerJob(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Func<CancellationToken, Task> callback, int? dueTimeMilliseconds = null) 
            : this(taskName, documentName, intervalMilliseconds, cancellationToken, null, callback, dueTimeMilliseconds)
        {
        }

        private DispatcherTimerJob(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Action<CancellationToken> callback, Func<CancellationToken, Task> asyncCallback, int? dueTimeMilliseconds)
        {
            _taskName = taskName;
            _documentName = documentName;
            // The first tick comes after the due time, which defaults to the interval. Interval
            // 500 with no due time ticks at about 500, 1000, ... ms; due time 50 ticks at about
            // 50, 550, 1050 ms.
            _dueTime = TimeSpan.FromMilliseconds(dueTimeMilliseconds ?? intervalMilliseconds);
            _interval = TimeSpan.FromMilliseconds(intervalMilliseconds);
            _cancellationToken = cancellationToken;
            _callback = callback;
            _asyncCallback = asyncCallback;

            // you can specify a different due time if you want the first callback to execute at a different interval
            Start();
        }

        private void Start()
        {
            // always use a background priority that is lower than everything else
            // it can take a while to get onto the UI thread (upwards of 1 second) in which case it self-corrects

            // this is less accurate but supports other priority levels
            _timer = DispatcherTimerFactory.CreateTimer(System.Windows.Threading.DispatcherPriority.Background);
            // Interval holds the due time until the first tick replaces it.
            _timer.Interval = _dueTime;
            _timer.Tick += OnTimerTick;
            _timer.Start();
        }

        public void Dispose()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private bool IsCallbackAsync => _asyncCallback != null;
        /// <summary>
        /// Dispose nulls _timer, so a tick already queued, or an await finishing after Dispose,
        /// sees this and does nothing more.
        /// </summary>
        private bool IsDisposed => _timer == null;

        private async void OnTimerTick(object sender, EventArgs e)
        {
            // reason to stop - if document is closed, handle the event
            if (IsDisposed)
            {
                return;
            }

            if (IsCallbackAsync)
            {
                // While an async callback is awaited, no second tick may start it again. A
                // WinFormsTimer is parked at Int32.MaxValue milliseconds (about 24.8 days) instead
                // of being stopped.
                if (_timer is WinFormsTimer)
                {
                    // futures go on forever
                    _timer.Interval = TimeSpan.FromMilliseconds(Int32.MaxValue);
                }
                else
                {
                    // in future versions this is all we have to do when handler is async
                    _timer.Stop();
                }
            }

            // we still have to bump it up if it was kept exceptionally low by FixDueTime call
            if ((!IsCallbackAsync || !(_timer is WinFormsTimer)) && _timer.Interval != _interval)
            {
                // After the first tick the timer switches from the due time to the regular
                // interval. A parked WinFormsTimer is skipped so its park value holds until the
                // callback finishes.
                _timer.Interval = _interval;
            }

            // Every exception from the callback is swallowed, so a failing callback never ends the
            // job and the async restart below still runs.
            try
            {
                // Cancellation only skips the callback. A synchronous job keeps ticking until
                // Dispose.
                if (!_cancellationToken.IsCancellationRequested)
                {
                    if (IsCallbackAsync)
                    {
                        await _asyncCallback(_cancellationToken).WithUIContext();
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

            if (IsCallbackAsync)
            {
                // if callback is async and for some reason it hasn't been stopped yet - do that
                // if while executing callback this instance has been disposed this becomes a no-op
                if (!_cancellationToken.IsCancellationRequested && !IsDisposed)
                {
                    // restore future version of the interval
                    if (_timer is WinFormsTimer)
                    {
                        // The next tick comes one full interval after the async callback
                        // completes, not after it started. A cancelled or disposed job stays
                        // parked or stopped.
                        _timer.Interval = _interval;
                    }
                    else
                    {
                        // in future versions this is all we have to do when handler is async
                        _timer.Start();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Provides the means to control execution of timer jobs and dispose all of them at once.
    /// </summary>
    class MainThreadTimerJobs : IDisposable
    {
        private DispatcherTimerJob[] _jobs;

        /// <summary>
        /// Creates a number of tasks that run on the main thread. The due time defaults to the interval
        /// and can be adjusted to pull the execution forward if necessary. 
        /// </summary>
        public MainThreadTimerJobs(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Action<CancellationToken> callback, int numberToRun, int? dueTimeMilliseconds = null)
        { 
            // Each job has its own timer, so the callback runs up to numberToRun times per
            // interval. Zero creates no timers, and a negative count throws OverflowException.
            _jobs = new DispatcherTimerJob[numberToRun];
            for (int i = 0; i < _jobs.Length; i++)
            {
                _jobs[i] = new DispatcherTimerJob(taskName, documentName, intervalMilliseconds, cancellationToken, callback, dueTimeMilliseconds);
            }
        }

        public MainThreadTimerJobs(string taskName, string documentName, int intervalMilliseconds, CancellationToken cancellationToken, Func<CancellationToken, Task> callback, int numberToRun, int? dueTimeMilliseconds = null)
        {
            _jobs = new DispatcherTimerJob[numberToRun];
            for (int i = 0; i < _jobs.Length; i++)
            {
                _jobs[i] = new DispatcherTimerJob(taskName, documentName, intervalMilliseconds, cancellationToken, callback, dueTimeMilliseconds);
            }
        }

        public void Dispose()
        {
            if (_jobs != null)
            {
                foreach (var job in _jobs)
                {
                    job.Dispose();
                }

                // Nulling the array makes a second Dispose a no-op.
                _jobs = null;
            }
        }
    }
}
