namespace MelmeFen.UserInteractions
{
    public enum HidePopupReason
    {
        Unknown = 0,
        Scroll = 1,
        User = 2, // the user opened a side panel
        Focus = 3 // the editor lost the focus
    }
}
