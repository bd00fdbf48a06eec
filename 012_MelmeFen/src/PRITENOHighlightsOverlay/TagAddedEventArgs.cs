/*
 * Carries a newly added visible tag and a flag for whether its visibility is unknown, for
 * IHighlights.VisibleTagAdded.
 */
using MelmeFen.ViewModels.Tags;

namespace MelmeFen.HighlightsOverlay
{
    public class TagAddedEventArgs
    {
        public TagAddedEventArgs(DocTagViewModel tag, bool visibilityUnknown)
        {
            Tag = tag;
            VisibilityUnknown = visibilityUnknown;
        }

        public DocTagViewModel Tag { get; }
        public bool VisibilityUnknown { get; }
    }
}
