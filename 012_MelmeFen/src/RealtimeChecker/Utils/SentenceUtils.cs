using System.Collections.Generic;
using System.Linq;
using PragmaticSegmenterNet;
// ReSharper disable InconsistentNaming

namespace MelmeFen.Utils
{
    public static class SentenceUtils
    {
        private static readonly char[] SentenceTrimChars = new[] { ' ', '\u00A0', '\uFFFC' };

        public static IEnumerable<SentenceInfo> SplitIntoSentences(string text, int offset = 0)
        {
            var sentences = Segmenter.Segment(text);

            // get offset and length (length can be different if segmenter trims whitespace from the sentence)
            // pre-trim sentences to make sure results are the same between Segmenter implementations
            var remainingText = text;
            for (int i = 0; i < sentences.Count; i++)
            {
                var sentence = sentences[i];
                var posInBlock = text.Length - remainingText.Length;
                var start = posInBlock + remainingText.IndexOf(sentence, System.StringComparison.Ordinal);
                var sentenceEnd = start + sentence.Length;

                var trimmedSentence = sentence.TrimStart(SentenceTrimChars);

                var leadingTrimmed = sentence.Length - trimmedSentence.Length;

                trimmedSentence = trimmedSentence.TrimEnd(SentenceTrimChars);

                var trailingTrimmed = sentence.Length - trimmedSentence.Length - leadingTrimmed;
                
                yield return new SentenceInfo(trimmedSentence, offset + start + leadingTrimmed,
                    offset + sentenceEnd - trailingTrimmed);

                if (i < sentences.Count - 1)
                {
                    remainingText = remainingText.Substring(sentenceEnd- posInBlock);
                }
            }
        }

        /// <summary>
        /// Gets the sentences that fall within a given range.
        /// </summary>
        /// <param name="text">The range.</param>
        /// <param name="rangeStart">Start of the range.</param>
        /// <param name="rangeEnd">End of the range.</param>
        /// <param name="offset">The offset of <paramref name="text"/> within the complete text.</param>
        /// <returns></returns>
        public static IEnumerable<SentenceInfo> GetSentencesInRange(string text, int rangeStart, int rangeEnd, int offset = 0)
        {
            foreach (var sentence in SentenceUtils.SplitIntoSentences(text, offset))
            {
                if (sentence.End <= rangeStart)
                    continue;

                if (sentence.Start > rangeEnd)
                    break;

                yield return sentence;
            }
        }

        /// <summary>
        /// Searches if a sentence enclosing the <paramref name="rangeStart"/> and <paramref name="rangeEnd"/> is given
        /// and returns its index.
        /// </summary>
        /// <param name="sentences">The list of sentences over which to search.</param>
        /// <param name="rangeStart">Start of the range.</param>
        /// <param name="rangeEnd">End of the range.</param>
        /// <returns>Index of an enclosing sentence or <c>-1</c> if none was found.</returns>
        public static int FindIndexOfSentence(SentenceInfo[] sentences, int rangeStart, int rangeEnd)
        {
            for (int i = 0; i < sentences.Length; i++)
            {
                var sentence = sentences[i];
                if (sentence.Start < rangeEnd && sentence.End > rangeStart)
                {
                    return i;
                }
            }

            return -1;
        }
    }

    public class SentenceInfo
    {
        public SentenceInfo(string text, int start, int end)
        {
            Text = text;
            Start = start;
            End = end;
        }

        public string Text { get; }

        public int Start { get; }

        public int End { get; }
    }
}
