/*
 * Records one pairing of a position in the extracted string with a position in the document. It
 * also keeps the list label, list level and paragraph type at that spot, and the constructor
 * stores a parent ManagedRange with them.
 */
namespace MelmeFen.TextPositionMaps
{
    partial class PositionMap
    {
        public int PositionInString { get; set; }
        public int PositionInDoc { get; set; }
        public string ListLabel { get; set; }
        public int ListLevelNumber { get; set; }

        public ParagraphType ParaType { get; set; }

        public PositionMap(int positionInString, int positionInDoc, string listLabel, ParagraphType paragraphType, int listLevelNumber, ManagedOffice.ManagedRange parent) {
            PositionInString = positionInString;
            PositionInDoc = positionInDoc;
            ListLabel = listLabel;
            ParaType = paragraphType;
            ListLevelNumber = listLevelNumber;
            Parent = parent;
        }
    }
}
