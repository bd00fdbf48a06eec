using System;

namespace BrideDor.ExtensionMethods
{
    /// <summary>Case-insensitive string comparisons (ordinal), as the sign-in window compares URLs.</summary>
    public static class StringExtensions
    {
        public static bool EqualsIgnoreCase(this string value, string other) => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);

        public static bool ContainsIgnoreCase(this string value, string part) => value != null && value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
