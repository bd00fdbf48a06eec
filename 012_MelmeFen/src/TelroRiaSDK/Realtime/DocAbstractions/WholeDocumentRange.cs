/*
 * Presents a whole text-position map as one document range that starts at position 0, takes its
 * text from the map and belongs to no list.
 */
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using MelmeFen.Office;
using MelmeFen.TextPositionMaps;
using MelmeFen.ViewModels.Interfaces;

namespace MelmeFen.Realtime
{
    public class WholeDocumentRange : IDocumentRange
    {
        private readonly ITextPositionMap _map;
        private readonly ISelectionWrapper _doc;

        public WholeDocumentRange(ITextPositionMap map, ISelectionWrapper doc)
        {
            _map = map;
            _doc = doc;
        }

        public ITextPositionMap Map => _map;

        /// <summary>
        /// Tag positions are inclusive, so one is added to the end before the map is asked: a tag
        /// from 4 to 7 requests 4 to 8. Without a selection wrapper there is nothing to map into,
        /// and null is returned.
        /// </summary>
        public IOfficeRange GetRange(int tagStartPosInDoc, int tagEndPosInDoc, Color tagColor, string tagText)
        {
            if (_doc == null) return null;

            var start = tagStartPosInDoc;
            var end = tagEndPosInDoc + 1;

            return _map.GetRange(_doc, start, end, tagColor, tagText, false, RangeUnderlineStyle.Single);
        }

        /// <summary>
        /// No deletions are added to the legacy map, so it translates each offset to itself.
        /// </summary>
        public async Task<ITextOffsetMap> GetTextOffsetMapAsync(CancellationToken ct)
        {
            var text = await GetTextAsync(ct);
            return new LegacyTextOffsetMap(text);
        }

        public Task<string> GetTextAsync(CancellationToken ct)
        {
            return Task.FromResult(_map.Text);
        }

        public Task<string> GetCurrentTextAsync()
        {
            return Task.FromResult(_map.CurrentText);
        }

        /// <summary>
        /// Ordering against another range is not supported for the whole document and throws.
        /// </summary>
        public int CompareStart(IDocumentRange targetRange)
        {
            throw new System.NotSupportedException();
        }

        public int GetStart()
        {
            return 0;
        }

        public IDocumentList List => null;
    }
}
