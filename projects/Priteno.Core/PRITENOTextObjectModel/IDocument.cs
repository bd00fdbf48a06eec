using System;

namespace PRITENOTextObjectModel
{
    public interface IDocument : IDisposable
    {
        IApplication Application { get; }

        /// <summary>
        /// Gets a range at the caret, or null when there is none.
        /// </summary>
        IRange CaretRange { get; }

        /// <summary>
        /// Gets whether tracked insertions and deletions are shown inline in the text, so that deleted text
        /// is part of the text that ranges return.
        /// </summary>
        bool ShowInsertionsAndDeletionsInline { get; }

        string FullName { get; }
    }
}
