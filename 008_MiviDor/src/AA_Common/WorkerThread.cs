using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

using PRITENOTextObjectModel;

namespace AutomationCommon
{
    public class WorkerThread : ITaskRunner, IDisposable
    {
        /// <summary>
        /// Gets the dispatcher associated with this worker thread.
        /// </summary>
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> has been disposed.</exception>
        public Dispatcher Dispatcher
        {
            get
            {
                ThrowIfDisposed();
                return _dispatcher;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="WorkerThread"/> is disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Gets the managed thread identifier for the thread associated with this worker thread.
        /// </summary>
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> has been disposed.</exception>
        public int ManagedThreadId
        {
            get
            {
                ThrowIfDisposed();
                return _thread.ManagedThreadId;
            }
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkerThread"/> class.
        /// </summary>
        /// <param name="name">The name of the thread.</param>
        /// <param name="apartmentState">The apartment state to set on this worker thread. The default state is MTA.</param>
        public WorkerThread(string name, ApartmentState apartmentState = ApartmentState.MTA)
        {
            var initialized = new ManualResetEventSlim();

            _thread = new Thread(ThreadProc)
            {
                IsBackground = true,
                Name = name
            };

            _thread.SetApartmentState(apartmentState);
            _thread.Start(initialized);

            initialized.Wait();
        }

        /// <summary>
        /// Asynchronously schedules a callback to be executed on this worker thread.
        /// </summary>
        /// <param name="callback">A delegate to be called.</param>
        /// <param name="cancellationToken">A cancellation token to observe.</param>
        /// <returns>A task that represents the pending callback.</returns>
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> has been disposed.</exception>
        public async Task InvokeAsync(Action callback, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();

            if (_dispatcher.CheckAccess())
            {
                callback();
            }
            else
            {
                await _dispatcher.InvokeAsync(callback, DispatcherPriority.Send, cancellationToken);
            }
        }

        /// <summary>
        /// Asynchronously schedules a callback to be executed on this worker thread.
        /// </summary>
        /// <typeparam name="T">The result type of the callback.</typeparam>
        /// <param name="callback">A delegate to be called.</param>
        /// <param name="cancellationToken">A cancellation token to observe.</param>
        /// <returns>A task that represents the pending callback.</returns>
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> has been disposed.</exception>
        public async Task<T> InvokeAsync<T>(Func<T> callback, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();

            if (_dispatcher.CheckAccess())
            {
                return callback();
            }
            else
            {
                return await _dispatcher.InvokeAsync<T>(callback, DispatcherPriority.Send, cancellationToken);
            }
        }

        /// <summary>
        /// Asynchronously schedules a callback to be executed on this worker thread.
        /// </summary>
        /// <param name="callback">A delegate to be called.</param>
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> has been disposed.</exception>
        public void BeginInvoke(Action callback)
        {
            ThrowIfDisposed();

            if (_dispatcher.CheckAccess())
            {
                callback();
            }
            else
            {
                _dispatcher.BeginInvoke(callback, DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Returns an object that can be awaited to temporarily yield the calling context.
        /// </summary>      
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> is disposed.</exception>
        /// <exception cref="InvalidOperationException">
        /// This method cannot be called from a different thread context than <see cref="WorkerThread"/> is bound to.
        /// </exception>
        public DispatcherPriorityAwaitable Yield()
        {
            VerifyAccess();
            return Dispatcher.Yield(DispatcherPriority.ContextIdle);
        }

        /// <summary>
        /// Determines whether the calling thread has access to this dispatcher object.
        /// </summary>
        /// <returns>True if the calling thread has access to this dispatcher; false otherwise.</returns>
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> is disposed.</exception>
        public bool CheckAccess()
        {
            ThrowIfDisposed();
            return _dispatcher.CheckAccess();
        }

        /// <summary>
        /// Verifies the calling thread has access to this dispatcher object.
        /// </summary>
        /// <exception cref="ObjectDisposedException"><see cref="WorkerThread"/> is disposed.</exception>
        /// <exception cref="InvalidOperationException">Illegal cross-thread call.</exception>
        public void VerifyAccess()
        {
            ThrowIfDisposed();
            _dispatcher.VerifyAccess();
        }

        /// <summary>
        /// Disposes the <see cref="WorkerThread"/> instance, allowing the worker thread to be released.
        /// </summary>
        public void Dispose()
        {
            if (!IsDisposed)
            {
                DisposeCore();
                IsDisposed = true;
            }
        }

        /// <summary>
        /// Disposes the <see cref="WorkerThread"/>. The default implementation shuts down the underlying dispatcher.
        /// </summary>
        protected virtual void DisposeCore()
        {
            _dispatcher.BeginInvokeShutdown(DispatcherPriority.SystemIdle);

            _dispatcher = null;
            _thread = null;
        }

        private void ThreadProc(object obj)
        {
            _dispatcher = Dispatcher.CurrentDispatcher;

            ((ManualResetEventSlim)obj).Set();

            Dispatcher.Run();
        }

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private Thread? _thread;
        private Dispatcher? _dispatcher;
    }
}
