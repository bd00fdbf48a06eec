// The ranges of the partial text-position classes.
using ManagedOffice;

namespace MelmeFen.TextPositionMaps
{
    public partial class SimpleTextPositionMap
    {
        // The range whose text the map holds (the caller's duplicate; disposed with the map).
        private ManagedRange _duplicate;
    }

    partial class PositionMap
    {
        // The paragraph (or other part of the document) that this stretch of the checked text comes from.
        public ManagedRange Parent { get; set; }
    }
}
