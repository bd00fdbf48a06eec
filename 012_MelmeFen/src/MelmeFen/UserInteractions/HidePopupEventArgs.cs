/*
 * Carries the reason a popup is being hidden; the reason is set once in the constructor and cannot
 * change.
 */
namespace MelmeFen.UserInteractions
{
    public class HidePopupEventArgs
    {
        public HidePopupEventArgs(HidePopupReason reason)
        {
            Reason = reason;
        }

        public HidePopupReason Reason { get; }
    }
}
