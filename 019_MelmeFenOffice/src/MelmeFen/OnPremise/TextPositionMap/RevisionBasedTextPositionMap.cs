/*
 * Wraps another position map so that callers work in the reduced text from
 * `_map.GetReducedText()`, while the inner map works in full-string offsets. Offsets coming in
 * through GetRange are converted from reduced to full before being passed on. Offsets going out
 * from GetFormatting and MapDocPositionToStringPosition are converted from full to reduced.
 * Language, Start and End pass straight through, and setting Text or calling AddFormatting throws
 * NotSupportedException.
 */
using System;
using System.Drawing;
using System.Linq;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.Utils;
using PRITENOTextObjectModel;

namespace MelmeFen.TextPositionMaps
{
    public class RevisionBasedTextPositionMap : ITextPositionMap, IDisposable
    {
        private readonly ITextOffsetMap _map;
        private readonly ITextPositionMap _internalMap;

        public RevisionBasedTextPositionMap(ITextOffsetMap map, ITextPositionMap internalMap)
        {
            _map = map;
            _internalMap = internalMap;
        }

        public string Text
        {
            get => _map.GetReducedText();
            set => throw new NotSupportedException();
        }

        public ApiLanguageEnum? PredominantLanguage => _internalMap.PredominantLanguage;
        public bool HasOtherLanguageText => _internalMap.HasOtherLanguageText;
        public int Start => _internalMap.Start;
        public int End => _internalMap.End;
        string ITextPositionMap.CurrentText => Text;

        public IOfficeRange GetRange(ISelectionWrapper doc, int startPos, int endPos,
            Color color,
            string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.Dotted)
        {
            // Start and end are converted by separate `_map` methods, so each boundary of the
            // range is mapped by its own rule rather than by one shared conversion.
            var newStart = _map.GetOffsetInFullStringForStart(startPos);
            var newEnd = _map.GetOffsetInFullStringForEnd(endPos);

            return _internalMap.GetRange(doc, newStart, newEnd, color, originalText, hideProofing, underlineStyle);
        }

        public ApiTextFormatting[] GetFormatting()
        {
            // Each entry is copied into a new ApiTextFormatting rather than changed in place, and
            // only the properties set here reach the copy. A null Start or End becomes 0 before
            // conversion, so it comes out as the reduced offset of 0.
            return _internalMap.GetFormatting().Select(x => new ApiTextFormatting
            {
                Start = _map.GetOffsetInReducedString(x.Start ?? 0),
                End = _map.GetOffsetInReducedString(x.End ?? 0),
                FormattingType = x.FormattingType,
                ListIndex = x.ListIndex,
                HeadingStyle = x.HeadingStyle,
                RowIndex = x.RowIndex,
                ColIndex = x.ColIndex,
            }).ToArray();
        }

        public void AddFormatting(ApiTextFormatting textFormatting, TextFormattingExtraData extraData = null)
        {
            throw new NotSupportedException("Not supported currently");
        }

        public int MapDocPositionToStringPosition(int position, IDocument doc)
        {
            // The inner map gives a full-string offset, which is then converted to the reduced
            // string this map exposes.
            var strPos = _internalMap.MapDocPositionToStringPosition(position, doc);
            return _map.GetOffsetInReducedString(strPos);
        }

        /// <summary>
        /// Only the inner map is disposed, and only if it implements IDisposable; `_map` is left to
        /// its owner.
        /// </summary>
        public void Dispose()
        {
            (_internalMap as IDisposable)?.Dispose();
        }
    }
}
