/*
 * Serves as the base for every wrapper here, holding one COM object reference and a one-way
 * disposed flag. Dispose runs DisposeCore once and sets IsDisposed in a finally block, so even a
 * throwing release leaves the object disposed, and InnerObject throws afterward.
 * Marshal.ReleaseComObject runs only when SuppressReleaseComObject is false, which isn't the
 * default. SuppressDispose makes Dispose a no-op that never sets IsDisposed.
 */
using System;
using System.Runtime.InteropServices;

namespace ManagedIAccessible2
{
    public class ManagedObject : IDisposable
    {
        private object? _innerObject;

        internal bool SuppressReleaseComObject { get; init; } = true;

        internal ManagedObject(object? innerObject)
        {
            _innerObject = innerObject;
        }

        internal bool SuppressDispose { get; init; } = false;

        public bool IsDisposed { get; private set; } = false;

        protected virtual void DisposeCore()
        {
            try
            {
                if (_innerObject is not null && !SuppressReleaseComObject)
                {
                    _ = Marshal.ReleaseComObject(_innerObject);
                }
            }
            finally
            {
                _innerObject = null;
            }
        }

        public object? InnerObject
        {
            get
            {
                ThrowIfDisposed();
                return _innerObject;
            }
        }

        public void Dispose()
        {
            if (IsDisposed || SuppressDispose)
            {
                return;
            }

            try
            {
                DisposeCore();
            }
            finally
            {
                IsDisposed = true;
            }
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
