/*
 * Holds an equation's bounding rectangle together with its Word math type and vertical alignment;
 * the rectangle is set once in the constructor, while both enum values remain settable.
 */
using System.Drawing;
using wdOMathType         = Microsoft.Office.Interop.Word.WdOMathType;
using wdOMathVertAlignType= Microsoft.Office.Interop.Word.WdOMathVertAlignType;

namespace MelmeFen.HighlightsOverlay;

internal class OMathInfo
{
    public Rectangle Position { get; }

    public wdOMathType MathType { get; set; }
       
    public wdOMathVertAlignType MathAlignType { get; set; }

    /// <summary>
    /// The parameter order puts alignment before math type, unlike the property order.
    /// </summary>
    public OMathInfo(Rectangle position, wdOMathVertAlignType mathAlignType, wdOMathType mathType)
    {
        this.Position       = position;
        this.MathAlignType  = mathAlignType;
        this.MathType       = mathType;
    }
}
