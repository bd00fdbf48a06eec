/*
 * Base for automation objects: each one checks on construction that it runs on the worker thread
 * and is not disposed, disposes at most once, and raises Disposed when done.
 */
using AutomationCommon;
using System;

namespace IA2Text;

public abstract class IA2Object : IDisposable
{
    public abstract IA2Application Application { get; }

    protected IA2Object(bool suppressDispose = false)
    {
        VerifyAccess();
        SuppressDispose = suppressDispose;
    }

    public bool IsDisposed { get; private set; }
    private bool SuppressDispose { get; }

    public event EventHandler Disposed;

    public void Dispose()
    {
        // Objects built with suppressDispose ignore Dispose; ForceDispose is needed to release
        // them.
        if (SuppressDispose)
        {
            return;
        }

        ForceDispose();
    }

    /// <summary>
    /// Runs DisposeCore only once. Its exceptions are swallowed, and IsDisposed is set and Disposed
    /// is raised even when it fails.
    /// </summary>
    public void ForceDispose() { 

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
            IsDisposed = true;
            Disposed?.Invoke(this, EventArgs.Empty);
        }
    }

    protected virtual void DisposeCore() { }

    public void VerifyAccess()
    {
        ((WorkerThread)AutomationThread.Current).VerifyAccess();
        ThrowIfDisposed();
    }

    protected void ThrowIfDisposed()
    {
        if (IsDisposed)
        {
            throw new ObjectDisposedException(GetType().Name);
        }
    }
}
