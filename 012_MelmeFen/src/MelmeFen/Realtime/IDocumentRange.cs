using System.Threading;
using System.Threading.Tasks;
using MelmeFen.Office;

namespace MelmeFen.Realtime
{
    /// <summary>
    /// IDocumentRange is intended as a reference to an individual range in a document, may either be a single tag or a distinct range of text. These are produced by various processing classes to speed
    /// up processing of IDocumentBlocks, which are produced by the realtime. Once these are processed they are subsequently used to produce tags that represent the errors associated with various
    /// ranges.
    /// </summary>
    public interface IDocumentRange
    {
        /// <summary>
        /// Get a range object for the underlying document range, with the given parameters. May either return an IHighlightableItem or an ITextObject depending on whether a highlighter is installed or
        /// not.
        /// </summary>
        /// <param name="tagStartPosInDoc">The start position of the tag encompassing this document range - the IHighlightableItem will only cover this even if the document range is longer</param>
        /// <param name="tagEndPosInDoc">The end position of the tag encompassing this document range - the IHighlightableItem will only cover this even if the document range is longer</param>
        /// <param name="tagColor">The color of the underline</param>
        /// <param name="tagText">The text of the tag encompassing this document range - the IHighlightableItem will only include this and none of the surrounding text</param>
        /// <returns>A [potentially] filterable IHighlightableItem if there is a highlighter installed, otherwise an ITextObject representing this document range</returns>
        IOfficeRange GetRange(int tagStartPosInDoc, int tagEndPosInDoc, System.Drawing.Color tagColor = default, string tagText = null);
        Task<ITextOffsetMap> GetTextOffsetMapAsync(CancellationToken ct);
        Task<string> GetTextAsync(CancellationToken ct);
        Task<string> GetCurrentTextAsync();
        int GetStart();
        int CompareStart(IDocumentRange targetRange);
        IDocumentList List { get; }
    }
}
