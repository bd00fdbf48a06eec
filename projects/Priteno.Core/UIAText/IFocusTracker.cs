namespace UIAText
{
    /// <summary>
    /// Follows the focused UI Automation element.
    /// </summary>
    public interface IFocusTracker
    {
        /// <summary>
        /// Gets the element that last had the focus, with its cached properties, or null.
        /// </summary>
        AutomationElementInfo CachedFocusedElement { get; }
    }
}
