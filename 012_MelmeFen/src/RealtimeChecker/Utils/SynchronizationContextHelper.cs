using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace MelmeFen.Utils
{
    public static class SynchronizationContextHelper
    {
        private static readonly ThreadLocal<DispatcherSynchronizationContext> _defaultDispatcherSynchronizationContext = new(() => new DispatcherSynchronizationContext());

        /// <summary>
        /// Ensures that continuations are scheduled with the UIs context - just awaiting a task does not preserve the
        /// context. This method does not change tasks behavior.
        /// </summary>
        public static Task WithUIContext(this Task task)
        {
            EnsureSynchronizationContext();
            return task;
        }

        /// <summary>
        /// Ensures that continuations are scheduled with the UIs context - just awaiting a task does not preserve the
        /// context. This method does not change tasks behavior.
        /// </summary>
        public static Task<TResult> WithUIContext<TResult>(this Task<TResult> task)
        {
            EnsureSynchronizationContext();
            return task;
        }

        private static void EnsureSynchronizationContext()
        {
            var dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
            if (dispatcher != null)
            {
                var synContext = SynchronizationContext.Current;
                if (synContext is not DispatcherSynchronizationContext && synContext is not System.Windows.Forms.WindowsFormsSynchronizationContext)
                {
                    // We generally always want to be on a DispatcherSynchronizationContext
                    // on the UI thread, but we have a few odd situations where
                    // SynchronizationContext.Current isn't set correctly:

                    // 1. System.Windows.Input.Stylus.DefaultStylusPointsWorker.WorkerThreadStart
                    //    It seems that Vista's Ink API requires the use of a MTA thread.
                    //    That thread uses WindowsFormsSynchronizationContext.
                    // 2. Some window procs on the main UI thread don't use
                    //    DispatcherSynchronizationContext; for example CallProcInBPREvent in a XamlPresenter window.
                    SynchronizationContext.SetSynchronizationContext(_defaultDispatcherSynchronizationContext.Value);
                }
            }
        }
    }
}
