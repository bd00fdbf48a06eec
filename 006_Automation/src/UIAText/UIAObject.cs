/*
 * Base class for automation wrapper objects, tying each one to the automation thread and managing
 * its disposal. Construction and VerifyAccess check the current thread and then the disposed flag.
 * Dispose does nothing when disposal is suppressed, while ForceDispose always proceeds.
 * ForceDispose runs DisposeCore once, then marks the object disposed and raises Disposed.
 */
using System;
using AutomationCommon;
using MethodBoundaryAspect.Fody.Attributes;

namespace UIAText
{
    public abstract class UIAObject : IUIAObject, IDisposable
    {
        protected UIAObject(bool suppressDispose = false)
        {
            // IsDisposed is still false here, so this call can fail only on the thread check.
            VerifyAccess();
            SuppressDispose = suppressDispose;
        }

        #region IDisposable Impl

        /// <summary>
        /// Gets a value indicating whether this instance has been disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        private bool SuppressDispose { get; }

        /// <summary>
        /// Occurs when an object is Disposed.
        /// </summary>
        public event EventHandler Disposed;

        public void Dispose()
        {
            // Objects built with suppressDispose ignore Dispose and are released only through
            // ForceDispose.
            if (SuppressDispose)
            {
                return;
            }

            ForceDispose();
        }

        public void ForceDispose()
        {
            // Repeated calls return here, so DisposeCore and the Disposed event run at most once.
            if (IsDisposed)
            {
                return;
            }

            try
            {
                DisposeCore();
            }
            catch (Exception)
            {

            }
            finally
            {
                // This runs in finally, so the object counts as disposed and subscribers are
                // notified even when DisposeCore throws. Such exceptions are caught and not
                // rethrown.
                IsDisposed = true;

                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void DisposeCore()
        {
        }

        #endregion

        #region IThreadAffinity Impl

        public abstract UIAApplication Application { get; }

        public void VerifyAccess()
        {
            AutomationThread.Current.VerifyAccess();
            ThrowIfDisposed();
        }

        #endregion

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
