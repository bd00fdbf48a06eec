using System;

/// <summary>Reads and writes the null-terminated strings of fixed-size char buffers (Win32Interop's NOTIFYICONDATAW).</summary>
internal static class SpanHelpers
{
    /// <summary>The text up to the first null character (all of it if there is none).</summary>
    public static ReadOnlySpan<char> SliceAtFirstNull(Span<char> buffer)
    {
        var end = buffer.IndexOf('\0');
        return end < 0 ? buffer : buffer.Slice(0, end);
    }

    /// <summary>Copies <paramref name="value"/> into <paramref name="buffer"/>, cut to fit, and ends it with a null character.</summary>
    public static void CopyAndTerminate(ReadOnlySpan<char> value, Span<char> buffer)
    {
        var length = Math.Min(value.Length, buffer.Length - 1);
        value.Slice(0, length).CopyTo(buffer);
        buffer[length] = '\0';
    }
}
