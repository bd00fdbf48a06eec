/*
 * Text selection scopes; SelectionExact aliases All and SelectionFull aliases Selection.
 */
namespace MelmeFen.TextPositionMaps
{
    public enum SelectionMode
    {
        Selection,
        Paragraph,
        All,
        Response,
        SelectionExact = All,
        SelectionFull = Selection
    }
}
