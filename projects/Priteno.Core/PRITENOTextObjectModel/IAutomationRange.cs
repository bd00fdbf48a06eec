using System;

namespace PRITENOTextObjectModel
{
    /// <summary>
    /// A range in an editor reached through an accessibility API (UI Automation or IAccessible2).
    /// </summary>
    public interface IAutomationRange : IRange
    {
        /// <summary>
        /// Occurs when the range has been disposed.
        /// </summary>
        event EventHandler Disposed;

        /// <summary>
        /// Gets the sentence that contains the range, where the editor can tell it.
        /// </summary>
        bool TryGetContainingSentence(out IRange sentence);

        void ScrollIntoView();

        void Focus();
    }
}
