namespace MelmeFen.Realtime
{
    /// <summary>
    /// Interface to a TextOffsetMap that is mapped to a given string (IDocumentBlock::GetText) and returned by (IDocumentBlock::GetTextOffsetMap)
    /// </summary>
    public interface ITextOffsetMap
    {
        int GetOffsetInFullStringForEnd(int offset);
        int GetOffsetInFullStringForStart(int offset);
        int GetOffsetInReducedString(int offset);
        string GetReducedText();
    }
}
