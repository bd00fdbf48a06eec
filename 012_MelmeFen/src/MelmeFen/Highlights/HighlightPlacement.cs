/*
 * Where a highlight is drawn relative to its text's bounding box.
 */
namespace MelmeFen.Highlights
{
    public enum HighlightPlacement
    {
        OutsideBoundingBox = 0,
        InsideBoundingBox = 1,
        InOverLay = 2
    }
}
