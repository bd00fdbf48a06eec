using System.Globalization;

namespace AutomationCommon
{
    /// <summary>
    /// String extensions for text read from editors. The "Ex" methods treat as blank, besides white space, the
    /// characters that editors put in their text without showing them: control characters (e.g. Word's cell
    /// marks U+0007 and page breaks) and invisible format characters (zero-width space and joiners, directional
    /// marks, byte order mark, soft hyphen).
    /// </summary>
    public static class StringEx
    {
        /// <summary>
        /// Determines whether the string is null, empty or made only of white space, control and invisible format characters.
        /// </summary>
        public static bool IsNullOrWhiteSpaceEx(this string value)
        {
            if (value == null)
            {
                return true;
            }

            foreach (var c in value)
            {
                if (!IsBlankEx(c))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes leading and trailing white space, control and invisible format characters.
        /// </summary>
        /// <returns>The trimmed string; null for null.</returns>
        public static string TrimEx(this string value)
        {
            if (value == null)
            {
                return null;
            }

            var start = StartOfContent(value);
            var end = EndOfContent(value, start);
            return value.Substring(start, end - start);
        }

        /// <summary>
        /// Removes leading white space, control and invisible format characters.
        /// </summary>
        /// <returns>The trimmed string; null for null.</returns>
        public static string TrimStartEx(this string value) =>
            value?.Substring(StartOfContent(value));

        /// <summary>
        /// Removes trailing white space, control and invisible format characters.
        /// </summary>
        /// <returns>The trimmed string; null for null.</returns>
        public static string TrimEndEx(this string value) =>
            value?.Substring(0, EndOfContent(value, 0));

        private static int StartOfContent(string value)
        {
            var start = 0;
            while (start < value.Length && IsBlankEx(value[start]))
            {
                start++;
            }

            return start;
        }

        private static int EndOfContent(string value, int start)
        {
            var end = value.Length;
            while (end > start && IsBlankEx(value[end - 1]))
            {
                end--;
            }

            return end;
        }

        private static bool IsBlankEx(char c)
        {
            if (char.IsWhiteSpace(c) || char.IsControl(c))
            {
                return true;
            }

            switch (c)
            {
                case '\u00AD': // soft hyphen
                case '\u180E': // Mongolian vowel separator
                case '\u200B': // zero width space
                case '\u200C': // zero width non-joiner
                case '\u200D': // zero width joiner
                case '\u200E': // left-to-right mark
                case '\u200F': // right-to-left mark
                case '\u2060': // word joiner
                case '\uFEFF': // zero width no-break space (byte order mark)
                    return true;
            }

            // The remaining bidirectional embedding, isolate and invisible operator characters.
            return CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.Format &&
                   (c >= '\u202A' && c <= '\u202E' || c >= '\u2061' && c <= '\u206F');
        }
    }
}
