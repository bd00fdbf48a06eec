using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;

using log4net;
using MelmeFen.Utils;

namespace AutomationCommon
{
    /// <summary>
    /// The application's automation thread: the single MTA dispatcher thread on which all UI Automation and
    /// IAccessible2 objects are created and used. It is a <see cref="WorkerThread"/> (and so an
    /// <c>ITaskRunner</c>) with a watchdog that raises <see cref="Hung"/> when the thread stops answering.
    /// </summary>
    public sealed class AutomationThread : WorkerThread
    {
        /// <summary>
        /// Gets the automation thread. It is created on first use.
        /// </summary>
        public static AutomationThread Current => _Current.Value;

        /// <summary>
        /// Occurs, on the app's UI thread (through <see cref="TaskRunner"/>), when the automation thread has not answered for
        /// <see cref="HangTimeout"/> (a work item or a blocking call on it has been running that long).
        /// While the thread stays hung the event is raised again after each further <see cref="HangTimeout"/>.
        /// The sender is the <see cref="AutomationThread"/>.
        /// </summary>
        public event EventHandler Hung;

        private AutomationThread()
            : base(ThreadName, ApartmentState.MTA)
        {
            _watchdog = new Timer(OnWatchdogTick, null, CheckInterval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Stops the watchdog, then shuts down the underlying dispatcher.
        /// </summary>
        protected override void DisposeCore()
        {
            lock (_watchdogLock)
            {
                _watchdogStopped = true;
                _watchdog.Dispose();
            }

            base.DisposeCore();
        }

        private void OnWatchdogTick(object state)
        {
            var raiseHung = false;

            lock (_watchdogLock)
            {
                if (_watchdogStopped || IsDisposed)
                {
                    return;
                }

                if (_pingPending)
                {
                    // Both conditions must hold: the missed ticks make sure the time was spent awake
                    // (timers don't tick while the machine sleeps), the stopwatch that it was really that long.
                    _missedTicks++;
                    var unanswered = _pingStopwatch.Elapsed;

                    if (_missedTicks >= TicksPerTimeout && unanswered >= HangTimeout && unanswered - _lastHungRaisedAt >= HangTimeout)
                    {
                        _lastHungRaisedAt = unanswered;
                        raiseHung = true;
                    }
                }
                else
                {
                    SendPing();
                }

                _watchdog.Change(CheckInterval, Timeout.InfiniteTimeSpan);
            }

            if (raiseHung)
            {
                RaiseHung();
            }
        }

        private void SendPing()
        {
            Dispatcher dispatcher;

            try
            {
                dispatcher = Dispatcher;
            }
            catch (ObjectDisposedException)
            {
                return;
            }

            _pingPending = true;
            _missedTicks = 0;
            _lastHungRaisedAt = TimeSpan.Zero;
            _pingStopwatch.Restart();

            // Send priority: the ping overtakes queued work, so it only goes unanswered while
            // the thread is stuck in the item (or native call) it is running.
            dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(OnPingAnswered));
        }

        private void OnPingAnswered()
        {
            bool wasHung;
            TimeSpan unanswered;

            lock (_watchdogLock)
            {
                wasHung = _lastHungRaisedAt > TimeSpan.Zero;
                _pingPending = false;
                _missedTicks = 0;
                _pingStopwatch.Stop();
                unanswered = _pingStopwatch.Elapsed;
            }

            if (wasHung)
            {
                _Log.Warn($"{ThreadName} answers again after {unanswered.TotalSeconds:0.0} s");
            }
        }

        private void RaiseHung()
        {
            _Log.Error($"{ThreadName} (managed thread {ManagedThreadIdOrDefault}) has not answered for {HangTimeout.TotalSeconds:0} s");

            TaskRunner.Instance.BeginInvoke(() =>
            {
                try
                {
                    Hung?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception e)
                {
                    _Log.Error($"A {nameof(Hung)} handler failed", e);
                }
            });
        }

        private int ManagedThreadIdOrDefault
        {
            get
            {
                try
                {
                    return ManagedThreadId;
                }
                catch (ObjectDisposedException)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// How long the thread may leave a ping unanswered before it counts as hung.
        /// It is longer than the UI Automation transaction timeout (UIAHelper sets 5 s), so a slow provider alone is no hang.
        /// </summary>
        private static readonly TimeSpan HangTimeout = TimeSpan.FromSeconds(30);

        private static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(5);

        private static readonly int TicksPerTimeout = (int)(HangTimeout.Ticks / CheckInterval.Ticks);

        private const string ThreadName = "Automation Thread";

        private static readonly Lazy<AutomationThread> _Current = new Lazy<AutomationThread>(() => new AutomationThread(), LazyThreadSafetyMode.ExecutionAndPublication);

        private static readonly ILog _Log = LogManager.GetLogger(typeof(AutomationThread));

        private readonly object _watchdogLock = new object();
        private readonly Timer _watchdog;
        private readonly Stopwatch _pingStopwatch = new Stopwatch();
        private bool _watchdogStopped;
        private bool _pingPending;
        private int _missedTicks;
        private TimeSpan _lastHungRaisedAt;
    }
}
