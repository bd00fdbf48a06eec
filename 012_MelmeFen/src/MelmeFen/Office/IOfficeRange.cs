using System;
using System.Drawing;
using MelmeFen.Highlights;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.WordHighlights;

namespace MelmeFen.Office
{
    /// <summary>
    /// IHighlightableItem is defined as an ITextObject that also has some additional features for handling highlighting. This object gets highlighted as an ITextObject by default, so IHighlightableItems
    /// must also implement ITextObject. Unfortunately it was too tricky to construct this as a diamond structure that also extended IDisposable - it seemed that you could get around it in
    /// derived types as Intellisense would actually flag errors - but it would happily compile and then break on C# borders. So while we want to define it as having features like ITextObject
    /// and having the additional highlight features, we instead have to define it as extending IDisposable and duplicating the ITextObject method definitions here. :-(
    /// </summary>
    public interface IOfficeRange : IDisposable
    {
        /// <summary>
        /// Fired from a background thread, so event handlers MUST handle protecting any UI access with a Dispatcher if required.
        /// </summary>
        event EventHandler SetUnMarked;

        /// <summary>
        /// Fired from a background thread, so event handlers MUST handle protecting any UI access with a Dispatcher if required.
        /// </summary>
        event EventHandler MarkedStrongChanged;

        /// <summary>
        /// Fired from a background thread, so event handlers MUST handle protecting any UI access with a Dispatcher if required.
        /// </summary>
        event EventHandler VisibilityChanged;

        /// <summary>
        /// Fired from a background thread, so event handlers MUST handle protecting any UI access with a Dispatcher if required.
        /// </summary>
        event EventHandler StyleChanged;

        RectangleF Offset { get; set; }
        int OffsetStart { get; set; }

        /// <summary>
        /// Get the text of this object range
        /// </summary>
        string GetText(bool excludeDeletions = false);

        /// <summary>
        /// Mark this object as not important
        /// </summary>
        void UnMark();

        /// <summary>
        /// Mark this object as important
        /// </summary>
        void Mark();

        /// <summary>
        /// Get the start position of this object
        /// </summary>
        int GetStart();

        /// <summary>
        /// Intended to get the start position of this range within its paragraph, using the reduced text of that paragraph and an offset map previously generated for that paragraph. (These are
        /// provided by the paragraph range ("block range") in each IDocumentRange.)
        /// 
        /// Well, that's the first part of the theory. Not all IOfficeRanges are associated with a paragraph range, so not all of them can use this.
        /// </summary>
        int GetStartRelativeToParagraph(string paraReducedText, ITextOffsetMap paraTextOffsetMap);

        /// <summary>
        /// Get the end position of this object
        /// </summary>
        int GetEnd();

        /// <summary>
        /// Insert text at the start of this object
        /// </summary>
        void SetText(string text, bool placeCursorAfterNewText);

        /// <summary>
        /// Update the original text of this object to be the current object original text after caching it's current position
        /// </summary>
        void UpdateOriginalText();

        /// <summary>
        /// Scroll this object into view
        /// </summary>
        void ScrollIntoView();

        /// <summary>
        /// Select this object
        /// </summary>
        void Select();

        /// <summary>
        /// Select the end of this object
        /// </summary>
        void SelectEnd();

        /// <summary>
        /// Bring the window this object belongs to (highlights use this, not editors) into view
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Does this object start or end within the range of another IHighlightableItem
        /// </summary>
        bool InRange(IOfficeRange range);

        HighlightPosition[] Positions { get; set; }

        /// <summary>
        /// Convert this into a standard ITextObject
        /// </summary>
        PRITENOTextObjectModel.IRange GetRange();

        PRITENOTextObjectModel.IRange GetParagraphRange();

        /// <summary>
        /// Should we not show this item to the user
        /// </summary>
        bool IsInvisible { get; }

        void SetInvisible(bool isInvisible = true);

        Color UnderlineColor { get; set; }

        RangeUnderlineStyle UnderlineStyle { get; set; }

        bool IsVisibleOnScreen { get; set; }
        RangeBackgroundStyle BackgroundStyle { get; set; }

        bool IsFilteredOut { get; set; }

        /// <summary>
        /// False if IsFilteredOut == true or IsInVisible == true. Most places that want this could check IsVisibleOnScreen, but this provides a convenient single stage that is easier and less risky than
        /// changing the logic to make IsVisibleOnScreen reliable and consistent in all cases.
        /// </summary>
        bool ShouldBeVisible(bool ignoreFiltering = false);

        /// <summary>
        /// Fired when the visibilty on screen changes to true (not when it's changed to false, since we can't really count on any event that's telling us we're *not* visible)
        /// </summary>
        event EventHandler OnVisibleOnScreenChanged;

        event EventHandler<RangeClickedEventArgs> OnClicked;

        event EventHandler Disposed;

        bool HasChanged();

        void MarkStrong();

        void MarkNotStrong();

        void NotifyClicked(object sender, Point point, IOverlaidWindow window);
        bool HasSelection();
        bool IsReadOnly { get; }
        bool IsDisposed { get; }
        bool CanGetEndpoints { get; }
        bool CanGetDistanceBetweenEndpoints { get; }
        bool SupportsBoundingRectangles { get; }
        PRITENOTextObjectModel.ITaskRunner TaskRunner { get; }
        bool IsMarked { get; }
    }

    public enum RangeBackgroundStyle
    {
        None,
        Solid,
        Pattern
    }

    public enum RangeUnderlineStyle
    {
        None,
        Double,
        Single,
        DashedSingle,
        Dotted,
        HIGHLIGHT,
        WavyDoubleLine,
        Error
    }
}
