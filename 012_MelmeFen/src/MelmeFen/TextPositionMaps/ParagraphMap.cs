using MelmeFen.Utils;
using MelmeFen.ViewModels.Tags;

namespace MelmeFen.TextPositionMaps
{
    public enum ParagraphType
    {
        TOC,            // Table of Contents
        Normal,         // Regular paragraph
        Table,          // Table, we won't process this yet
        Footnote,       // Footnote, we won't process this yet
        InlineShape,
        Shape,
        Heading
    }
}
