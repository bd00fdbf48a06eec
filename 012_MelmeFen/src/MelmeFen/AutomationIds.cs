/*
 * Holds the automation identifier string for the highlight overlay element.
 */
namespace MelmeFen
{
    public static class AutomationIds
    {
        public const string HighlightOverlayElement = "HighlightOverlayElement";
    }
}
