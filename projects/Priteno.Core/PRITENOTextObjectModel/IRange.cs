using System;

namespace PRITENOTextObjectModel
{
    /// <summary>
    /// A span of text in a document, delimited by a start and an end endpoint.
    /// </summary>
    public interface IRange : IDisposable
    {
        IApplication Application { get; }

        IDocument Document { get; }

        int Start { get; }

        int End { get; }

        string Text { get; }

        bool IsReadOnly { get; }

        /// <summary>
        /// Gets whether the editor keeps the range in place as the document changes, so that the caller
        /// does not need to track it.
        /// </summary>
        bool IsLive { get; }

        /// <summary>
        /// Gets whether <see cref="CompareEndpoints"/> returns the distance in characters between the
        /// endpoints; otherwise only its sign is meaningful.
        /// </summary>
        bool CanGetDistanceBetweenEndpoints { get; }

        /// <summary>
        /// Gets the runner of the thread on which the range must be used.
        /// </summary>
        ITaskRunner TaskRunner { get; }

        bool IsEqual(IRange other);

        /// <summary>
        /// Returns whether this range lies within <paramref name="other"/>.
        /// </summary>
        bool InRange(IRange other);

        /// <summary>
        /// Compares an endpoint of this range with an endpoint of <paramref name="targetRange"/>: negative if it
        /// lies before, zero if at the same position, positive if after.
        /// </summary>
        int CompareEndpoints(RangeEndpoint srcEndPoint, IRange targetRange, RangeEndpoint targetEndPoint);

        /// <summary>
        /// Moves the end by <paramref name="count"/> characters and returns the number of characters moved.
        /// </summary>
        int MoveEnd(int count);
    }
}
