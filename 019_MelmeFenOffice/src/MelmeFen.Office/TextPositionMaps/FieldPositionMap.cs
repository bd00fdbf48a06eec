namespace MelmeFen.TextPositionMaps
{
    /// <summary>
    /// Maps the position of a date field in the Word document with respect to the text (string)
    /// we build from the words in the document. We need a class like this since date tags (native tags) are one character in the document
    /// or in track changes non-native text elements are inside <>. Since a word may consist of 0 or more, we cannot add 1 character
    /// per field to convert a word offset into a string offset since the word count is 0 for native fields, but 1 for non-native fields.
    /// </summary>
    internal class FieldPositionMap
    {
        /// <summary>
        /// The string field position is the offset (0-based index) in the overall string (not paragraph) where the field is.
        /// </summary>
        public int PositionInString { get; set; }
        /// <summary>
        /// The offset (0-based index) where the field is in the document.
        /// </summary>
        public int PositionInDoc { get; set; }
        /// <summary>
        /// The overall length.
        /// </summary>
        public int Length { get; set; }

        public FieldPositionMap(int positionInString, int positionInDoc, int length)
        {
            PositionInString = positionInString;
            PositionInDoc = positionInDoc;
            Length = length;
        }
    }
}
