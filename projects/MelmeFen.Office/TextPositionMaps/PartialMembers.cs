// The members that 019's partial text-position classes use but whose other halves are not in the tree.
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
