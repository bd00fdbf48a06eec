/*
 * Holds a field's on-screen rectangle, fixed at construction, together with its Word field type,
 * which can still be changed afterwards.
 */
using Microsoft.Office.Interop.Word;
using System.Drawing;

namespace MelmeFen.HighlightsOverlay
{
    class FieldInfo
    {
        public Rectangle Position { get; }
        public WdFieldType FieldType { get; set; }

        public FieldInfo(Rectangle position, WdFieldType shapeType)
        {
            Position = position;
            FieldType = shapeType;
        }
    }
}
