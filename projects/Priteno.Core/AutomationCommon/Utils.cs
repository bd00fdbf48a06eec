using System.Collections.Generic;

namespace AutomationCommon
{
    /// <summary>
    /// Helpers for text read through IAccessible2, where each embedded object (a hyperlink, an image, a nested block)
    /// stands in its parent's text as the embed character U+FFFC (OBJECT REPLACEMENT CHARACTER).
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Determines whether the text starts with an embed character.
        /// </summary>
        /// <param name="text">The text, or null.</param>
        /// <returns>True if the first character is U+FFFC; false otherwise (also for null or empty text).</returns>
        public static bool StartsWithEmbedCharacter(string text) =>
            !string.IsNullOrEmpty(text) && text[0] == EmbedCharacter;

        /// <summary>
        /// Determines whether the text ends with an embed character.
        /// </summary>
        /// <param name="text">The text, or null.</param>
        /// <returns>True if the last character is U+FFFC; false otherwise (also for null or empty text).</returns>
        public static bool EndsWithEmbedCharacter(string text) =>
            !string.IsNullOrEmpty(text) && text[text.Length - 1] == EmbedCharacter;

        /// <summary>
        /// Returns the indices of all occurrences of a character in the text, in ascending order.
        /// </summary>
        /// <param name="text">The text, or null (no indices).</param>
        /// <param name="value">The character to look for.</param>
        /// <returns>The indices, evaluated lazily.</returns>
        public static IEnumerable<int> AllIndicesOf(string text, char value)
        {
            if (string.IsNullOrEmpty(text))
            {
                yield break;
            }

            for (var index = text.IndexOf(value); index >= 0; index = text.IndexOf(value, index + 1))
            {
                yield return index;
            }
        }

        private const char EmbedCharacter = '\uFFFC';
    }
}
