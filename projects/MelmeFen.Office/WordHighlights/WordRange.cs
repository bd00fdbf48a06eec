// The fields of the partial WordRange.
using ManagedOffice;

namespace MelmeFen.WordHighlights
{
    public partial class WordRange
    {
        // The highlighted range, and its first paragraph's range while the highlight is on screen.
        private ManagedRange _range;
        private ManagedRange _cachedFirstParagraphRange;
    }
}
