namespace MelmeFen.TextPositionMaps
{
    public enum SelectionMode
    {
        Selection,
        Paragraph,
        All,
        SelectionExact,
        SelectionFull,
        Response
    }
}
