/*
 * Holds one finding from a check: its text, span, category, suggestions, help links and display
 * colours. The span is kept twice. StartPos and EndPos are the positions of the underlying tag,
 * and the document positions add the offsets recorded by AdjustPosition. The constructor can first
 * rescale the span using the paragraph's text-element counts, and it fixes derived values such as
 * the colours and the default category. CreateCopy makes a shallow clone for new text, with a
 * shifted end and a fresh id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MelmeFen.Highlights;
using MelmeFen.Utils;
using TelroRia.SDK.Model;

namespace MelmeFen.Realtime
{
    public class ExtendedDocTag : IExtendedDocTag
    {
        private int _startPos;
        private int _endPos;
        private string _report;
        private readonly List<string> _urls;
        private readonly string _category;
        private readonly string _subcategory;
        private readonly string _hint;
        private readonly List<string> _suggestions;
        private string _helpId;
        private readonly long? _helpArticleId;
        private string _id;
        /// <summary>
        /// _startOffset and _endOffset are deltas from the underlying positions to the document
        /// positions; both start at zero.
        /// </summary>
        private int _startOffset;
        private int _endOffset;

        public ExtendedDocTag(string text, int startPos, int endPos, string report, List<string> urls,
            string category, string subcategory, string hint, List<string> suggestions, string helpId, string id,
            bool invisible, int? color, long? helpArticleId, string realtimeCategory, string realtimeColor,
            string rephraseContext, string rephraseModel, bool allowOverlaps, string hashId,
            PremiumDocTagState premiumState, ExampleReplacement example, bool adjustPositions,
            string paragraph = null)
        {
            // The adjustment must happen before the fields are assigned, because the fields take
            // the adjusted values.
            if (adjustPositions)
            {
                AdjustPositions(ref startPos, ref endPos, paragraph);
            }

            _startPos = startPos;
            _endPos = endPos;
            _report = report;
            _urls = urls;
            _category = category;
            _subcategory = subcategory;
            _hint = hint;
            _suggestions = suggestions;
            _helpId = helpId;
            _helpArticleId = helpArticleId;
            _id = id;
            Invisible = invisible;
            Text = text;
            _startOffset = 0;
            _endOffset = 0;

            // A null color fails the > 0 test, so, like zero or a negative value, it falls back to
            // the palette choice by report and category.
            Color = color > 0
                ? HighlightPalette.GetColorForTables(color.Value)
                : HighlightPalette.GetColor(report, category);

            RealtimeCategory = realtimeCategory.DefaultIfNullOrEmpty("Grammar");
            RealtimeColor = HighlightPalette.GetRealtimeColor(realtimeColor);
            RephraseContext = rephraseContext;
            RephraseModel = rephraseModel;
            AllowOverlaps = allowOverlaps;
            HashId = hashId;
            PremiumState = premiumState;
            Example = example;

            // For acronym-consistency tags, a first suggestion with an inner dot but no final dot
            // gets a trailing dot, so "e.g" becomes "e.g.". The list is stored by reference, so
            // the caller's list sees this change.
            if (category == "consistencyAcronyms" &&
                _suggestions != null &&
                _suggestions.Count > 0 &&
                _suggestions[0].Contains(".") &&
                !_suggestions[0].EndsWith("."))
            {
                _suggestions[0] += ".";
            }
        }

        public Color Color { get; }

        public string Text { get; private set; }

        public string Category => _category;

        public string Subcategory => _subcategory;

        /// <summary>
        /// Records how far the document span lies from the underlying span: with underlying 10 to
        /// 14 and document 12 to 16, both offsets are 2. The offsets survive
        /// AdjustPositionOfUnderlyingTag, which moves the base they are added to.
        /// </summary>
        public void AdjustPosition(int start, int end)
        {
            _startOffset = start - _startPos;
            _endOffset = end - _endPos;
        }

        public void AdjustPositionOfUnderlyingTag(int start, int end)
        {
            _startPos = start;
            _endPos = end;
        }

        public int StartPos => _startPos;

        public int EndPosInDoc => _endPos + _endOffset;

        public int StartPosInDoc => _startPos + _startOffset;

        public int EndPos => _endPos;

        public List<string> Suggestions => _suggestions;

        public string Report => _report;

        public string Id => _id;

        public string HashId { get; }

        public bool Invisible { get; }

        public string Hint => _hint;

        public string HelpId => _helpId;

        public long? HelpArticleId => _helpArticleId;

        public List<string> Urls => _urls;

        public string RealtimeCategory { get; }

        public Color RealtimeColor { get; }

        public string RephraseContext { get; }

        public string RephraseModel { get; }

        public PremiumDocTagState PremiumState { get; }

        public ExampleReplacement Example { get; }

        public bool AllowOverlaps { get; }

        public int OverlappingLevel { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the suggestion and URL lists with the
        /// original. The end moves by the change in UTF-16 length: replacing "colour" with "color"
        /// lowers it by 1. The copy gets a new GUID id, and its offsets and other fields carry
        /// over.
        /// </summary>
        public IExtendedDocTag CreateCopy(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentException("'text' cannot be null or empty", nameof(text));
            }

            var copy = (ExtendedDocTag) MemberwiseClone();
            copy._endPos += text.Length - copy.Text.Length;
            copy.Text = text;
            copy._id = Guid.NewGuid().ToString("D");
            return copy;
        }

        public void SetReportAndHelpId(string report, string helpId)
        {
            _report = report;
            _helpId = helpId;
        }

        /// <summary>
        /// Rescales a span by text-element counts. Nothing changes when the paragraph is empty, the
        /// span is not forward, or end reaches the paragraph length. The start shift is the
        /// prefix's element count minus its character length and applies only when start exceeds 1.
        /// The end shift adds the same kind of difference for the inclusive span itself. For
        /// example, if the 5 characters before start 5 count as 4 elements, start becomes 4, and
        /// end moves by that -1 plus any shrink within the span.
        /// </summary>
        private static void AdjustPositions(ref int start, ref int end, string paragraph)
        {
            if (string.IsNullOrEmpty(paragraph) || end <= start || end >= paragraph.Length)
            {
                return;
            }

            var startShift = 0;
            if (start > 1)
            {
                startShift = paragraph.Substring(0, start).GetLengthInTextElements() - start;
            }

            var endShift = startShift;
            var length = end - start + 1;
            if (length > 1)
            {
                endShift += paragraph.Substring(start, length).GetLengthInTextElements() - length;
            }

            start = start + startShift;
            end = end + endShift;
        }
    }
}
