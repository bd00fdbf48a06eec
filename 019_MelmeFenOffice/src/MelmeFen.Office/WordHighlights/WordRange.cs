using System;
using System.Drawing;
using System.Runtime.InteropServices;
using ManagedOffice;
using Microsoft.Office.Interop.Word;
using MelmeFen.Highlights;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using PRITENOTextObjectModel;
using WdUnits = Microsoft.Office.Interop.Word.WdUnits;

namespace MelmeFen.WordHighlights
{
    public partial class WordRange : IOfficeRange
    {
        protected readonly bool _followedBySameRange;

        // The original text that this range contained. We store this so we can determine whether the range's content
        // has changed. Since Word documents can become irreparably corrupt after certain changes, we "unmark"
        // sometimes after such a change is detected.  
        private string _originalText;
        private bool _isVisibleOnScreen;
        private bool _isFilteredOut;
        private bool _suppressScrollIntoView;
        private RangeUnderlineStyle _underlineStyle;

        public event EventHandler SetUnMarked;

        public event EventHandler MarkedStrongChanged;
        public event EventHandler VisibilityChanged;
        public event EventHandler StyleChanged;
        public event EventHandler Disposed;

        public event EventHandler OnVisibleOnScreenChanged;
        public event EventHandler<RangeClickedEventArgs> OnClicked;

        public WordRange(ManagedRange r, bool followedBySameRange, string originalText)
        {
            _range = r;
            _followedBySameRange = followedBySameRange;
            _originalText = originalText;
        }

        public object Parent { get; set; }

        public bool InRange(IOfficeRange range)
        {
            if (range is WordRange wr)
            {
                int start = _range.Start, rangeStart = range.GetStart();
                if (start >= rangeStart)
                {
                    int end = _range.End, rangeEnd = range.GetEnd();
                    return end <= rangeEnd;
                }
            }
            return false;
        }
        
        public HighlightPosition[] Positions { get; set; }

        public ManagedRange GetRange()
        {
            return _range;
        }

        public ManagedRange GetParagraphRange()
        {
            if (_cachedFirstParagraphRange != null)
                return _cachedFirstParagraphRange;
            if (_isVisibleOnScreen)
            {
                _cachedFirstParagraphRange = GetParagraphRangeNoCache();
                _cachedFirstParagraphRange.CanDispose = false;
                return _cachedFirstParagraphRange;
            }
            return GetParagraphRangeNoCache();
        }

        private ManagedRange GetParagraphRangeNoCache()
        {
            using (var paras = _range.Paragraphs)
            using (var paragraph = paras.First)
                return paragraph.Range;
        }

        // This is set when the user deletes a highlighted range. We don't actually delete the word highlight class itself
        // mainly because we don't want to modify the overlay at that point. But also because there may be multiple ranges
        // per object. Rather then try to figure all that out now, it should be done when the text change event is caught
        // and all work flow through the same pathway - GetHighlightsThatNeedRetreshing()
        public bool IsInvisible { get; private set; }

        public virtual void SetInvisible(bool isInvisible = true)
        {
            if (IsInvisible != isInvisible)
            {
                IsInvisible = isInvisible;
                RaiseVisibilityChanged();
            }
        }

        public Color UnderlineColor { get; set; }

        public RangeUnderlineStyle UnderlineStyle
        {
            get { return _underlineStyle; }
            set
            {
                if (_underlineStyle != value)
                {
                    _underlineStyle = value;
                    StyleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsVisibleOnScreen
        {
            get { return _isVisibleOnScreen; }
            set
            {
                if (_isVisibleOnScreen != value)
                {
                    _isVisibleOnScreen = value;
                    OnVisibleOnScreenChanged?.Invoke(this, null);
                    if (!_isVisibleOnScreen)
                        ClearCachedFirstParagraphRange();
                }
            }
        }

        public RangeBackgroundStyle BackgroundStyle { get; set; }

        public bool IsFilteredOut
        {
            get { return _isFilteredOut; }
            set
            {
                if (_isFilteredOut != value)
                {
                    _isFilteredOut = value;
                    if (IsVisibleOnScreen)
                        RaiseVisibilityChanged();
                }
            }
        }

        public bool ShouldBeVisible(bool ignoreFiltering = false)
        {
            if (IsInvisible)
                return false;
            if (!IsMarked)
                return false;
            if (!ignoreFiltering && IsFilteredOut)
                return false;
            return true;
        }

        /// <summary>
        /// For certain types of mistakes we unlabel ranges that become unhighlighted so that we don't show wrongly
        /// highlighted text such as the first character of a range getting changed such from being underlined to strikethrough
        /// </summary>
        public bool HasChanged()
        {
            try
            {
                if (Offset != RectangleF.Empty)
                    return false;
                return WordUtils.GetTextOffsetMapForRange(_range, _range.HasRevisions(true)).GetReducedText() != _originalText;
            }
            catch
            {
                return true;
            }
        }

        public virtual void MarkStrong()
        {
        }

        public virtual void MarkNotStrong()
        {
        }

        public void NotifyClicked(object sender, Point point, IOverlaidWindow window)
        {
            _suppressScrollIntoView = true;
            try
            {
                OnClicked?.Invoke(sender, new RangeClickedEventArgs(window, point));
            }
            finally
            {
                _suppressScrollIntoView = false;
            }
        }

        protected ManagedRange Range => _range;

        #region Raises

        protected void RaiseUnMarkedSet()
        {
            SetUnMarked?.Invoke(this, null);
        }

        protected void RaiseVisibilityChanged()
        {
            VisibilityChanged?.Invoke(this, null);
        }

        protected void RaiseMarkStrongChanged(bool isStrong)
        {
            MarkedStrongChanged?.Invoke(isStrong ? this : null, null);
        }

        #endregion Raises

        #region IRange members

        public RectangleF Offset { get; set; }
        public int OffsetStart { get; set; }

        public bool IsReadOnly
        {
            get
            {
                using (var doc = GetRange().Document)
                {
                    return doc.Final;
                }
            }
        }

        public bool IsDisposed => _range == null;

        public bool CanGetEndpoints => true;

        public bool CanGetDistanceBetweenEndpoints => true;

        public bool SupportsBoundingRectangles => true;

        public ITaskRunner TaskRunner => Utils.TaskRunner.Instance;

        public virtual bool IsMarked => true; // Marked is not yet properly implemented for Word Highlights

        public string GetText(bool excludeDeletions = false)
        {
            try
            {
                if (Range != null)
                {
                    if (excludeDeletions)
                    {
                        bool textIncludesDeletions = _range.HasRevisions(false);
                        return WordUtils.GetTextOffsetMapForRange(_range, textIncludesDeletions, false).GetReducedText();
                    }
                    else
                        return GetTextWithoutRevisions();
                }
            }
            catch (COMException)
            {
            }
            return null;
        }

        public override string ToString()
        {
            try
            {
                return _range.Text;
            }
            catch (COMException)
            {
                return string.Empty;
            }
        }

        private string GetTextWithoutRevisions()
        {
            return WordUtils.GetTextOffsetMapForRangeWithoutRevisions(_range).GetReducedText();
        }

        #endregion IRange Members

        #region IOfficeRange members

        public virtual void UnMark()
        {
        }

        /// <summary>
        /// Gets the offset of the start character of the corresponding phrase
        /// </summary>
        public int GetStart()
        {
            try
            {
                return Range.Start;
            }
            catch (COMException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the location of the first character of the phrase with respect to the start of the paragraph
        /// </summary>
        public int GetStartRelativeToParagraph(string paraReducedText, ITextOffsetMap paraTextOffsetMap)
        {
            try
            {
                using (var doc = _range.Document)
                {
                    if (doc.ShowInsertionsAndDeletionsInline)
                    {
                        var start = Range.Start;
                        using (var paras = Range.Paragraphs)
                        {
                            using (var firstPara = paras.Count > 0 ? paras.First : null)
                            {
                                if (firstPara != null)
                                {
                                    using (var firstParaRange = firstPara.Range)


                                        return start - firstParaRange.Start;
                                }
                            }
                        }
                        return -1;
                    }

                    var start2 = GetStart();
                    using (var paragraphRange = GetParagraphRange())
                    {
                        var paragraphStart = paragraphRange.Start;
                        if (start2 == paragraphStart)
                            return 0;
                        var paragraphEnd = paragraphRange.End;
                        var text = _range.Text;
                        if (text == null)
                            return -1;
                        if (text.Length == paragraphEnd - paragraphStart)
                            return start2 - paragraphStart;  // the phrase spans the whole paragraph
                        using (var rangeFromParagraphStart = paragraphRange.Duplicate(""))
                        {
                            rangeFromParagraphStart.End = start2;
                            var wordTextInParagraph = rangeFromParagraphStart.Text;
                            if (string.IsNullOrEmpty(wordTextInParagraph))
                                return 0;
                            var lengthOfWordTextInParagraph = wordTextInParagraph.Length;
                            return paraTextOffsetMap.GetOffsetInReducedString(lengthOfWordTextInParagraph);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// Gets the offset of the end character of the corresponding phrase
        /// </summary>
        public int GetEnd()
        {
            try
            {
                return Range.End;
            }
            catch (COMException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Moves the start of the range count1 characters over to the right if count1 is positive, left if count1 is negative.
        /// </summary>
        /// <param name="count1">The number of character to move</param>
        public void MoveStart(int count1)
        {
            try
            {
                WordUtils.MoveStartByNonEmptyCharacter(_range, count1);
                _range.End = _range.Start;
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Moves the end of the range count1 characters over to the right if count1 is positive, left if count1 is negative.
        /// </summary>
        /// <param name="count1">The number of character to move</param>
        public void MoveEnd(int count1)
        {
            try
            {
                WordUtils.MoveEndByNonEmptyCharacter(_range, count1);
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Set the text of the range to 'text'
        /// </summary>
        /// <param name="text"> The text to place into the range.</param>
        /// <param name="placeCursorAfterNewText">If true, the cursor should be positioned at the end of the inserted text.
        /// If false, the cursor should be positioned at the beginning of the inserted text.</param>
        public void SetText(string text, bool placeCursorAfterNewText)
        {
            WordUtils.SetText(Range, text, placeCursorAfterNewText);
        }

        public void ScrollIntoView()
        {
            if (_suppressScrollIntoView)
                return;
            try
            {
                using (var app = Range.Application)
                using (var window = app.ActiveWindow)
                    window.ScrollIntoView(Range);
            }
            catch (COMException)
            {
            }
        }

        public void Select()
        {
            try
            {
                _range.Select();
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Determine if the range is the current selection or part of the current selection
        /// </summary>
        public bool HasSelection()
        {
            try
            {
                using (var app = _range.Application)
                using (var sel = app.Selection)
                using (ManagedRange range = sel.Range)
                    if (range != null)
                    {
                        if (range.InRange(_range) || Range.InRange(range))
                            return true;
                    }
            }
            catch (COMException)
            {
            }
            return false;
        }
                
        /// <summary>
        /// Set the selection to be just the last character of the original range
        /// </summary>
        public void SelectEnd()
        {
            try
            {

                using (var range = _range.Duplicate(""))
                {
                    range.MoveStart(WdUnits.wdCharacter, range.End - range.Start);
                    range.Select();
                }
            }
            catch (COMException)
            {
            }
        }

        public void SetFocus()
        {
            try
            {
                ManagedWindow window;
                if (OfficeVersion.IsOutlook)
                {   // Outlook is annoying
                    using (var document = Range.Document)
                        window = document.ActiveWindowOutlook;
                }
                else
                    using (ManagedApplication app = Range.Application)
                        window = app.ActiveWindow;
                if (window != null)
                    using (window)
                        window.SetFocus();
            }
            catch (Exception)
            {
            }
        }


        #endregion IOfficeRange Members

        public virtual void Mark()
        {

        }

        public void UpdateOriginalText()
        {
            var text = GetText();
            if (text != null)
                _originalText = text;
        }

        public void Dispose()
        {
            if (_range != null)
            {
                ClearCachedFirstParagraphRange();
                _range.Dispose();
                _range = null;
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ClearCachedFirstParagraphRange()
        {
            if (_cachedFirstParagraphRange != null)
            {
                _cachedFirstParagraphRange.CanDispose = true;
                _cachedFirstParagraphRange.Dispose();
                _cachedFirstParagraphRange = null;
            }
        }

        IRange IOfficeRange.GetRange()
        {
            return GetRange();
        }

        IRange IOfficeRange.GetParagraphRange()
        {
            return GetParagraphRange();
        }
    }
}
