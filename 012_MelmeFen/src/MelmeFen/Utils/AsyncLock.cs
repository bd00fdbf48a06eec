using System;
using System.Threading;
using System.Threading.Tasks;


namespace MelmeFen.Utils
{
    /// <summary>
    /// An asynchronous implementation of a mutual exclusive lock.
    /// </summary>
    public sealed class AsyncLock
    {
        /// <summary>
        /// The task returned from every call to <see cref="LockAsync"/>.
        /// </summary>
        private readonly Task<IDisposable> _releaser;

        /// <summary>
        /// Initializes a <see cref="AsyncLock"/> instance.
        /// </summary>
        public AsyncLock()
        {
            _releaser = Task.FromResult((IDisposable)new Releaser(this));
        }

        /// <summary>
        /// Asynchronously acquires the lock.
        /// </summary>
        public Task<IDisposable> LockAsync()
        {
            var wait = _semaphore.WaitAsync();
            return wait.IsCompleted ?
                       _releaser :
                       wait.ContinueWith(
                           delegate(Task _, object state) { return (IDisposable)state; },
                           _releaser.Result,
                           CancellationToken.None,
                           TaskContinuationOptions.ExecuteSynchronously,
                           TaskScheduler.Default);
        }

        /// <summary>
        /// Semaphore used to implement the lock.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Disposable structure used to release the semaphore.
        /// </summary>
        private sealed class Releaser : IDisposable
        {
            private readonly AsyncLock _toRelease;

            /// <summary>
            /// Initializes a <see cref="Releaser"/>.
            /// </summary>
            /// <param name="toRelease"><see cref="AsyncLock"/> instance to use to release the lock.</param>
            internal Releaser(AsyncLock toRelease)
            {
                _toRelease = toRelease;
            }

            /// <summary>
            /// Release the semaphore.
            /// </summary>
            public void Dispose()
            {
                _toRelease._semaphore.Release();
            }
        }
    }
}
