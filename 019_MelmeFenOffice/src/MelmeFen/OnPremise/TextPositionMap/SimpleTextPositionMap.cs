/*
 * Holds a duplicated ManagedRange and reports its Start and End, plus a Text that only this
 * assembly can set. It offers no language data, ranges or formatting. GetRange and GetFormatting
 * return null, and AddFormatting and MapDocPositionToStringPosition throw NotSupportedException.
 * Dispose disposes the duplicate, so this map owns it.
 */
using System;
using System.Drawing;
using ManagedOffice;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.Office;
using PRITENOTextObjectModel;

namespace MelmeFen.TextPositionMaps
{
    public partial class SimpleTextPositionMap : ITextPositionMap, IDisposable
    {
        public SimpleTextPositionMap(ManagedRange duplicate)
        {
            _duplicate = duplicate;
        }

        public string Text { get; internal set; }

        public ApiLanguageEnum? PredominantLanguage => null;
        public bool HasOtherLanguageText => false;
        public int Start => _duplicate.Start;
        public int End => _duplicate.End;
        string ITextPositionMap.CurrentText => Text;

        public IOfficeRange GetRange(ISelectionWrapper doc, int startPos, int endPos, Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.Dotted)
        {
            // Callers get null rather than a range and must check for it before use.
            return null;
        }

        public void AddFormatting(ApiTextFormatting textFormatting, TextFormattingExtraData extraData = null)
        {
            throw new NotSupportedException();
        }

        public ApiTextFormatting[] GetFormatting()
        {
            return null;
        }

        public int MapDocPositionToStringPosition(int position, IDocument doc)
        {
            throw new NotSupportedException();
        }


        public void Dispose()
        {
            _duplicate.Dispose();
        }
    }
}
