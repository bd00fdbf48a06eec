using System;

namespace BrideDor.StoryEdit
{
    public static class StoryEditHelper
    {
        /// <summary>Above this many words a text is a manuscript rather than a chapter (the widget then tips Manuscript Analysis).</summary>
        public const int MaxCritiqueWordCount = 4000;

        /// <summary>The text has more words than a Chapter Critique takes.</summary>
        public static bool IsTooLongForCritique(string text)
        {
            return CountWords(text) > MaxCritiqueWordCount;
        }

        private static int CountWords(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}
