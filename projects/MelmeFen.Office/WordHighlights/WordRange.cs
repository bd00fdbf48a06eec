// The fields that 019's partial WordRange uses but whose other half is not in the tree.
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
