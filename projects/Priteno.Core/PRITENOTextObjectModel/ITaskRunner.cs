using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace PRITENOTextObjectModel
{
    /// <summary>
    /// Runs work on the thread that owns a text object model (a dispatcher thread).
    /// </summary>
    public interface ITaskRunner
    {
        Dispatcher Dispatcher { get; }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> when called from another thread than the runner's.
        /// </summary>
        void VerifyAccess();

        /// <summary>
        /// Runs <paramref name="callback"/> at once when called on the runner's thread, otherwise queues it there.
        /// </summary>
        void BeginInvoke(Action callback);

        /// <summary>
        /// Runs <paramref name="callback"/> on the runner's thread; the task completes when it has run.
        /// </summary>
        Task InvokeAsync(Action callback, CancellationToken cancellationToken = default);

        /// <summary>
        /// Runs <paramref name="callback"/> on the runner's thread and returns its result.
        /// </summary>
        Task<T> InvokeAsync<T>(Func<T> callback, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns an awaitable that yields the runner's thread to other queued work. Must be called on that thread.
        /// </summary>
        DispatcherPriorityAwaitable Yield();
    }
}
