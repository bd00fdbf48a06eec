using System;

namespace MelmeFen.ViewModels.Tags
{
    /// <summary>
    /// A tag shown on the text of a document.
    /// </summary>
    public interface ITag
    {
    }

    /// <summary>
    /// Keeps tags and is told when one of them is removed.
    /// </summary>
    public interface ITagParent
    {
        void TagRemoved(ITag tag);
    }

    /// <summary>
    /// The owner of a <see cref="DocTagViewModel"/>: the realtime check or a report, which carries out the tag's actions.
    /// </summary>
    public interface IDocTagParent
    {
        bool IsRealtime { get; }

        void ApplySuggestion(DocTagViewModel tag, DocTagSuggestionViewModel suggestion, bool moveNext, bool popupOpen);

        void DisableRule(DocTagViewModel tag, bool moveNext, bool confirm, bool popupOpen);

        void Ignore(DocTagViewModel tag, bool moveNext, bool popupOpen);

        /// <summary>
        /// Gets the tag after <paramref name="tag"/> that matches <paramref name="predicate"/>, or null.
        /// </summary>
        DocTagViewModel GetNextItem(DocTagViewModel tag, Func<DocTagViewModel, bool> predicate);
    }

    public delegate void AcceptSuggestion(DocTagSuggestionViewModel suggestion, bool moveNext, bool selectRange, bool sendUserAction);
}
