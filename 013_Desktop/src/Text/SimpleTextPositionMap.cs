/*
 * Provides a base ITextPositionMap for plain text with no formatting and no language information.
 * Subclasses fill Text through Refresh and produce highlight ranges through GetRangeCore. Members
 * that need document positions or formatting throw NotSupportedException, GetFormatting returns an
 * empty array, and Dispose disposes the wrapped range.
 */
using System;
using System.Drawing;
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.ViewModels.Interfaces;
using PRITENOTextObjectModel;

namespace MelmeFen.Text
{
    /// <summary>
    /// A simple text position map that only supports one contiguous piece of text
    /// without formatting nor other language text
    /// </summary>
    abstract class SimpleTextPositionMap : ITextPositionMap
    {
        private readonly IRange _range;

        protected SimpleTextPositionMap(IRange range)
        {
            _range = range ?? throw new ArgumentNullException(nameof(range));
        }

        public string Text { get; protected set; }

        /// <summary>
        /// Always null, since this map keeps no language data.
        /// </summary>
        public ApiLanguageEnum? PredominantLanguage => null;

        public bool HasOtherLanguageText => false;

        /// <summary>
        /// Start and End throw, so callers cannot use this map where document offsets are needed.
        /// </summary>
        public int Start => throw new NotSupportedException();

        public int End => throw new NotSupportedException();

        /// <summary>
        /// Each read calls Refresh first, so the value is re-read from the range. Text on its own
        /// keeps whatever value the last refresh stored.
        /// </summary>
        public string CurrentText
        {
            get
            {
                Refresh();
                return Text;
            }
        }

        /// <summary>
        /// Forwards every argument unchanged to the subclass's GetRangeCore.
        /// </summary>
        public IOfficeRange GetRange(ISelectionWrapper doc, int startPos, int endPos,
            Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.HIGHLIGHT)
        {
            return GetRangeCore(doc, startPos, endPos, color, originalText, hideProofing, underlineStyle);
        }

        public void AddFormatting(ApiTextFormatting textFormatting, TextFormattingExtraData extraData = null)
        {
            throw new NotSupportedException();
        }

        public ApiTextFormatting[] GetFormatting()
        {
            // An empty array stands for no formatting, so callers can loop over it without a null
            // check.
            return Array.Empty<ApiTextFormatting>();
        }

        public int MapDocPositionToStringPosition(int position, IDocument doc)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The map owns the range it was given, so disposing the map disposes the range too.
        /// </summary>
        public void Dispose()
        {
            _range.Dispose();
        }

        protected abstract IOfficeRange GetRangeCore(ISelectionWrapper doc, int startPos, int endPos,
            Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.HIGHLIGHT);

        /// <summary>
        /// Must assign Text. Subclasses may call it from their constructor, as the UIA map does,
        /// and it runs again on every CurrentText read.
        /// </summary>
        protected abstract void Refresh();
    }
}
