using System;
using System.Drawing;
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.ViewModels.Interfaces;
using PRITENOTextObjectModel;

namespace MelmeFen.TextPositionMaps
{
    /// <summary>
    /// The text of a part of a document, with what is needed to map positions in the text back to the document.
    /// </summary>
    public interface ITextPositionMap : IDisposable
    {
        /// <summary>
        /// Gets the text as it was read.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets the text as the document holds it now.
        /// </summary>
        string CurrentText { get; }

        int Start { get; }

        int End { get; }

        ApiLanguageEnum? PredominantLanguage { get; }

        bool HasOtherLanguageText { get; }

        /// <summary>
        /// Gets the document range of the text between <paramref name="startPos"/> and <paramref name="endPos"/>, marked with the given style.
        /// </summary>
        IOfficeRange GetRange(ISelectionWrapper doc, int startPos, int endPos, Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle);

        void AddFormatting(ApiTextFormatting textFormatting, TextFormattingExtraData extraData = null);

        ApiTextFormatting[] GetFormatting();

        int MapDocPositionToStringPosition(int position, IDocument doc);
    }
}
