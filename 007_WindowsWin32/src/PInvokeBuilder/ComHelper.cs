/*
 * Releases COM wrappers without throwing, and classifies exceptions by comparing their HResult,
 * read as unsigned, against fixed codes.
 */
namespace Windows.Win32;

using global::System;
using global::System.Runtime.InteropServices;

public static class ComHelper
{
    /// <summary>
    /// Does nothing for null and swallows any exception from the release, so it can be called from
    /// cleanup code.
    /// </summary>
    public static void TryRelease(object? o)
    {
        try
        {
            if (o is not null)
            {
                Marshal.ReleaseComObject(o);
            }
        }
        catch
        {
            // Do nothing, let the finalizer worry about it.
        }
    }

    /// <summary>
    /// The cast to uint lets the hex constants below, which exceed int.MaxValue, be compared
    /// directly.
    /// </summary>
    public static uint GetHResult(this Exception e) => (uint)e.HResult;

    public static bool IsElementNotAvailableException(this COMException e) => GetHResult(e) == 0x80040201;

    public static bool IsInvalidOperationException(this COMException e) => GetHResult(e) == 0x80131509;

    public static bool IsTimeoutException(this COMException e) => GetHResult(e) == 0x80131505;
}
