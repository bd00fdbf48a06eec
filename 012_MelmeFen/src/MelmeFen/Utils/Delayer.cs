// Uses a single timer to implement delays. Designed to be used in STA threads such as user interfaces (WPF, WinForms, etc.)
// to implement code that awaits a specific interval of time in an await statement. Since it uses a single timer there
// are no memory or GC related concerns when using this type.

using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MelmeFen.Utils
{
    // Use as follows:
    //
    //	  using (var d = new Delayer())
    //	  {
    //		  await d.Delay(1000); // wait 1s until timer creates a continuation
    //	  }

    public class Delayer : IDisposable
    {
        public Delayer()
        {
            _timer = new Timer
            {
                Interval = Int32.MaxValue
            };
        }

        private Timer _timer;

        public DelayAwaitable Delay(int millisecondsDelay)
        {
            if (_timer == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            return new DelayAwaitable(_timer, millisecondsDelay);
        }

        public void Dispose()
        {
            _timer?.Dispose();
            _timer = null;
        }

        public class DelayAwaitable : INotifyCompletion
        {
            private readonly Timer _timer;
            private readonly int _millisecondsDelay;
            private Action _continuation;

            internal DelayAwaitable(Timer timer, int millisecondsDelay)
            {
                _timer = timer;
                _millisecondsDelay = millisecondsDelay;
                _continuation = null;
            }

            public DelayAwaitable GetAwaiter()
            {
                return this;
            }

            public Boolean IsCompleted
            {
                get { return false; }
            }

            public void OnCompleted(Action continuation)
            {
                // Since this type can be referenced after awaited inside the code following await, 
                // we can only use a single timer internally. If we created a timer in the constructor
                // we wouldn’t need to check to see if the delay object was being reused prior to last
                // awaited use. You can get AV’s if you recreate the Delayer after it’s been awaited
                // but the code following didn’t execute yet. Its also dangerous to create a timer
                // here since timers are a finite resource and a continuation can keep recreating a
                // tiimer per ‘await delayObj.Delay(…)’.

                _continuation = continuation;

                _timer.Tick += OnTimerTick;
                _timer.Disposed += OnTimerDisposed;
                _timer.Interval = _millisecondsDelay;
                _timer.Start();
            }

            public void GetResult()
            {
            }

            private void OnTimerTick(object sender, EventArgs e)
            {
                _timer.Tick -= OnTimerTick;
                _timer.Disposed -= OnTimerDisposed;
                _timer.Interval = Int32.MaxValue;

                RunContinuation();
            }

            private void OnTimerDisposed(object sender, EventArgs e)
            {
                _timer.Tick -= OnTimerTick;
                _timer.Disposed -= OnTimerDisposed;

                RunContinuation();
            }

            private void RunContinuation()
            {
                var continuation = _continuation;

                if (continuation != null)
                {
                    _continuation = null;
                    continuation();
                }
            }
        }
    }
}
