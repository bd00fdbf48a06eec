namespace MelmeFen.UserInteractions
{
    public enum HidePopupReason
    {
        Unknown = 0,
        Scroll = 1
    }
}
