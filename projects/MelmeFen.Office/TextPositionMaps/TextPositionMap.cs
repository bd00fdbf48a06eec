// The ranges of the partial TextPositionMap.PositionMapItem and ParagraphContext.
using ManagedOffice;

namespace MelmeFen.TextPositionMaps
{
    public partial class TextPositionMap
    {
        public partial class PositionMapItem
        {
            // The part of the document that holds the position.
            public ManagedRange WithinRange { get; set; }
        }
    }

    internal partial class ParagraphContext
    {
        // The paragraph's range (disposed with the context).
        public ManagedRange Range { get; set; }
    }
}
