namespace MelmeFen.TextPositionMaps
{
    public enum SelectionMode
    {
        Selection,
        Paragraph,
        All,
        Response,
        // 019's WordUtils.GetSelectionMode names: a selection shorter than PritenoConfig.MinSelectionLengthToUse is not
        // used (the whole text is checked, as the add-ins' SelectionMode.All branches do); a longer one is
        SelectionExact = All,
        SelectionFull = Selection
    }
}
