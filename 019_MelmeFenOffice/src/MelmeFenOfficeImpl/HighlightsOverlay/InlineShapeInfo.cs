/*
 * Holds one inline shape's measured height, bounding rectangle and Word shape type; height and
 * position are fixed at construction, while the type stays settable.
 */
using System.Drawing;
using wdInlineShapeType = Microsoft.Office.Interop.Word.WdInlineShapeType;

namespace MelmeFen.HighlightsOverlay;

internal class InlineShapeInfo
{
    public float Height { get; }

    public Rectangle Position { get; }

    public wdInlineShapeType ShapeType { get; set; }

    public InlineShapeInfo(float height, Rectangle position, wdInlineShapeType shapeType)
    {
        this.Height     = height;
        this.Position   = position;
        this.ShapeType  = shapeType;
    }
}
