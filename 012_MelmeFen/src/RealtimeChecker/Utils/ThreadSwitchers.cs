/*
 * Two awaitable structs that move the code after an await onto a chosen thread. Each acts as its
 * own awaiter: IsCompleted reports whether the current thread is already the target, and if so
 * execution simply continues; otherwise OnCompleted queues the continuation to the dispatcher at
 * the stored priority, or to the thread pool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Threading;

namespace MelmeFen.Utils
{
    public struct DispatcherThreadSwitcher : INotifyCompletion
    {
        private readonly Dispatcher          _dispatcher;
        private readonly DispatcherPriority  _priority;

        internal DispatcherThreadSwitcher(
            Dispatcher          dispatcher,
            DispatcherPriority  priority = DispatcherPriority.Normal)
        {
            // A null dispatcher fails here instead of later inside IsCompleted.
            _dispatcher = dispatcher
                          ?? throw new ArgumentNullException(nameof(dispatcher));
            _priority = priority;
        }

        public DispatcherThreadSwitcher GetAwaiter()
        {
            return this;
        }

        public bool IsCompleted => _dispatcher.CheckAccess();

        public void GetResult()
        {
        }

        public void OnCompleted(Action continuation)
        {
            _dispatcher.BeginInvoke(continuation, _priority);
        }
    }

    public struct ThreadPoolThreadSwitcher : INotifyCompletion
    {
        public ThreadPoolThreadSwitcher GetAwaiter()
        {
            return this;
        }

        public bool IsCompleted => Thread.CurrentThread.IsThreadPoolThread;

        public void GetResult()
        {
        }

        public void OnCompleted(Action continuation)
        {
            ThreadPool.QueueUserWorkItem(_ => continuation());
        }
    }

}
