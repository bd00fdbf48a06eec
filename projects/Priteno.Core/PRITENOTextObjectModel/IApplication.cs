using System;

namespace PRITENOTextObjectModel
{
    public interface IApplication : IDisposable
    {
        /// <summary>
        /// Gets whether the application can quickly compute the distance between the endpoints of two
        /// arbitrary ranges (see <see cref="IRange.CompareEndpoints"/>).
        /// </summary>
        bool CanGetDistanceBetweenRangeEndpoints { get; }

        /// <summary>
        /// Gets whether the application can give the bounding rectangles of ranges.
        /// </summary>
        bool SupportsBoundingRectangles { get; }

        /// <summary>
        /// Gets whether highlight ranges follow document changes by themselves (see <see cref="IRange.IsLive"/>).
        /// </summary>
        bool AreHighlightRangesLive { get; }

        /// <summary>
        /// Begins an undo context so that the changes made until the returned object is disposed are undone
        /// as one action. May return null where the application has no undo contexts.
        /// </summary>
        IDisposable OpenUndoContext(string name);
    }
}
