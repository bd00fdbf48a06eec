/*
 * Immutable result of a sentence lookup: the sentence range, which must not be null, plus its
 * index and the total sentence count. The constructor does not validate the index or the count.
 */
using PRITENOTextObjectModel;
using System;

namespace MelmeFen
{
    public class GetSentenceResult
    {
        public GetSentenceResult(IRange sentence, int sentenceIndex, int sentenceCount)
        {
            Sentence = sentence ?? throw new ArgumentNullException(nameof(sentence));
            SentenceIndex = sentenceIndex;
            SentenceCount = sentenceCount;
        }

        public IRange Sentence { get; }

        public int SentenceIndex { get; }

        public int SentenceCount { get; }
    }
}
