using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using PRITENOTextObjectModel;

namespace MelmeFen.Utils
{
    public class TaskRunner : ITaskRunner
    {
        private static TaskRunner _instance;

        private readonly Dispatcher _dispatcher;

        public static void Start(Dispatcher d)
        {
            _instance = new TaskRunner(d);

        }
        public static TaskRunner Instance
        {
            get
            {
                if (_instance == null)
                {
                    throw new ArgumentException("Task Runner needs to be started first");
                }
                return _instance;
            }
        }

        protected TaskRunner(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public DispatcherPriorityAwaitable Yield()
        {
            Instance.VerifyAccess();
            return Dispatcher.Yield(DispatcherPriority.SystemIdle);
        }

        public static void DoEvents(DispatcherPriority priority = DispatcherPriority.Background)
        {
            object ExitFrame(object f)
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }

            if (!Instance.CheckAccess())
                return;

            // Create new nested message pump.
            var nestedFrame = new DispatcherFrame();

            // Dispatch a callback to the current message queue, when getting called,
            // this callback will end the nested message loop.
            // note that the priority of this callback should be lower than the event you want to wait to process.
            var exitOperation = Dispatcher.CurrentDispatcher.BeginInvoke(priority,
                                                                         new DispatcherOperationCallback(ExitFrame), nestedFrame);

            // pump the nested message loop, the nested message loop will
            // immediately process the messages left inside the message queue.
            Dispatcher.PushFrame(nestedFrame);
        }

        public bool CheckAccess() => _dispatcher.CheckAccess();

        public void VerifyAccess() => _dispatcher.VerifyAccess();

        public void BeginInvoke(Action callback, bool force = false)
        {
            if (_dispatcher.CheckAccess() && force == false)
            {
                callback();
                return;
            }

            _dispatcher.BeginInvoke(callback, DispatcherPriority.Background);
        }

        void ITaskRunner.BeginInvoke(Action callback)
        {
            BeginInvoke(callback, false);
        }

        /// <summary>
        /// Invokes an action on the UI Thread.
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        public async Task InvokeAsync(Action callback, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (this.CheckAccess())
            {
                callback();
            }
            else
            {
                await Dispatcher.InvokeAsync(callback: callback, priority: DispatcherPriority.Background, cancellationToken: cancellationToken);
            }
        }

        /// <summary>
        /// Invokes a function on the UI Thread and returns the result.
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        public async Task<T> InvokeAsync<T>(Func<T> callback, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (this.CheckAccess())
            {
                return callback();
            }
            else
            {
                return await Dispatcher.InvokeAsync(callback: callback, priority: DispatcherPriority.Background, cancellationToken: cancellationToken);
            }

        }

        /// <summary>
        /// Runs an async task and waits for it to complete. Control is only returned to the caller once the function returns. 
        /// Must be called from the main UI thread. 
        /// This should not be used on the server. Could cause a deadlock if called from a thread with a synchronization context set.
        /// You must call ConfigureAwait(false) on all tasks if calling from a thread with a synchronization context set.
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="function"></param>
        /// <returns></returns>
        public TResult RunSynchronously<TResult>(Func<Task<TResult>> function)
        {
            VerifyAccess();

            var awaiter = function().ConfigureAwait(continueOnCapturedContext: false).GetAwaiter();
            var frame = new DispatcherFrame();

            awaiter.OnCompleted(() => frame.Continue = false);
            Dispatcher.PushFrame(frame);

            return awaiter.GetResult();
        }

        public Dispatcher Dispatcher => _dispatcher;
    }
}
