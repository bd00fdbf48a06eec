/*
 * Provides the shared base for highlight ranges over an automation text range. It holds overlay
 * state such as offsets, positions, underline and background style, marking, visibility and
 * filtering, and raises events when that state changes. Public operations check for disposal, then
 * forward to the range or to abstract Core methods that the UIA and IA2 subclasses implement;
 * Create picks the subclass from the range's runtime type. Disposing the range disposes the
 * wrapper through its Disposed event. SetText holds a keep-alive counter so that a dispose
 * requested mid-write is deferred until the write finishes.
 */
namespace MelmeFen.WordHighlights
{
    using System;
    using System.Drawing;
    using AutomationCommon;
    using HighlightsOverlay;
    using IA2Text;
    using Office;
    using Utils;
    using PRITENOTextObjectModel;
    using Realtime;
    using UIAText;
    using Highlights;

    public abstract class RangeWrapper : IOfficeRange
    {
        /// <summary>
        /// A null _range is the disposed state: IsDisposed reads it, and DisposeCore sets it.
        /// </summary>
        private IAutomationRange _range;
        /// <summary>
        /// The text captured at creation. HasChangedCore compares the current range text against
        /// it.
        /// </summary>
        private readonly string _originalText;
        private bool _isFilteredOut;
        private RangeUnderlineStyle _underlineStyle = RangeUnderlineStyle.Dotted;
        /// <summary>
        /// A nesting counter raised by SetText. While it is above zero, Dispose only records a
        /// request in _pendingDispose.
        /// </summary>
        private int _keepAliveLevel;
        private bool _pendingDispose;

        public abstract bool CanGetEndpoints { get; }

        /// <summary>
        /// Starts true. UnMark clears it and raises SetUnMarked, while Mark sets it without any
        /// event.
        /// </summary>
        public bool IsMarked { get; private set; } = true;

        public RangeWrapper(IAutomationRange range, string originalText)
        {
            this._range = range;
            // This subscription means that disposing the automation range also disposes this
            // wrapper, through OnRangeDisposed.
            this._range.Disposed += this.OnRangeDisposed;
            this._originalText = originalText;
        }

        public RectangleF Offset { get; set; }

        public int OffsetStart { get; set; }

        public HighlightPosition[] Positions { get; set; }

        public bool IsInvisible { get; private set; }

        public Color UnderlineColor { get; set; }

        /// <summary>
        /// StyleChanged fires only when the value really changes, so assigning the same style again
        /// is silent.
        /// </summary>
        public RangeUnderlineStyle UnderlineStyle
        {
            get => this._underlineStyle;
            set
            {
                if (this._underlineStyle != value)
                {
                    this._underlineStyle = value;
                    this.StyleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsVisibleOnScreen
        {
            get => true;
            set
            {
            }
        }

        public RangeBackgroundStyle BackgroundStyle { get; set; }

        /// <summary>
        /// Because IsVisibleOnScreen returns true, every real change of this flag raises
        /// VisibilityChanged.
        /// </summary>
        public bool IsFilteredOut
        {
            get => this._isFilteredOut;
            set
            {
                if (this._isFilteredOut != value)
                {
                    this._isFilteredOut = value;

                    if (this.IsVisibleOnScreen)
                    {
                        RaiseVisibilityChanged();
                    }
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                this.ThrowIfDisposed();
                return this._range.IsReadOnly;
            }
        }

        public bool IsDisposed => this._range == null;

        public bool CanGetDistanceBetweenEndpoints
        {
            get
            {
                this.ThrowIfDisposed();
                return this._range.Application.CanGetDistanceBetweenRangeEndpoints;
            }
        }

        public bool SupportsBoundingRectangles
        {
            get
            {
                this.ThrowIfDisposed();
                return this._range.Application.SupportsBoundingRectangles;
            }
        }

        public ITaskRunner TaskRunner => AutomationThread.Current;

        private bool KeepAlive => this._keepAliveLevel > 0;

        public event EventHandler SetUnMarked;

        public event EventHandler MarkedStrongChanged;

        public event EventHandler VisibilityChanged;

        public event EventHandler StyleChanged;

        public event EventHandler OnVisibleOnScreenChanged;

        public event EventHandler<RangeClickedEventArgs> OnClicked;

        public event EventHandler Disposed;

        /// <summary>
        /// Chooses the subclass from the runtime type: a UIARange gives a UIARangeWrapper and an
        /// IA2Range gives an IA2RangeWrapper. Anything else, including null, throws
        /// NotSupportedException.
        /// </summary>
        public static RangeWrapper Create(IRange range, string originalText)
        {
            switch (range)
            {
                case UIARange uiARange:
                    return new UIARangeWrapper(uiARange, originalText);
                case IA2Text.IA2Range ia2Range:
                    return new IA2RangeWrapper(ia2Range, originalText);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// A second call returns at once. Inside a SetText call the request is only remembered, and
        /// EndKeepAlive repeats it once the counter is back to zero. Disposed is raised after
        /// DisposeCore has cleared the range.
        /// </summary>
        public void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (KeepAlive)
            {
                _pendingDispose = true;
                return;
            }

            _pendingDispose = false;

            this.DisposeCore();
            this.Disposed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subclass overrides call this first. It disposes the automation range and nulls _range,
        /// which marks the wrapper disposed.
        /// </summary>
        protected virtual void DisposeCore()
        {
            this._range.Dispose();
            this._range = null;
        }

        /// <summary>
        /// A disposed wrapper still throws ObjectDisposedException. A failure while reading the
        /// endpoint from the automation layer is reported as -1 instead.
        /// </summary>
        public int GetStart()
        {
            this.ThrowIfDisposed();
            try
            {
                return this._range.Start;
            }
            catch
            {
                return -1;
            }
        }

        public int GetEnd()
        {
            this.ThrowIfDisposed();
            try
            {
                return this._range.End;
            }
            catch
            {
                return -1;
            }
        }


        public IRange GetParagraphRange()
        {
            this.ThrowIfDisposed();
            return GetParagraphRangeCore();
        }

        public IRange GetRange()
        {
            this.ThrowIfDisposed();
            return this._range;
        }

        /// <summary>
        /// The paragraph text and offset map parameters are not read. The subclass offset is
        /// returned, and any failure becomes -1.
        /// </summary>
        public int GetStartRelativeToParagraph(string paraReducedText, ITextOffsetMap paraTextOffsetMap)
        {
            this.ThrowIfDisposed();

            try
            {
                return GetStartRelativeToParagraphCore();
            }
            catch
            {
                return -1;
            }
        }

        public string GetText(bool excludeDeletions = false)
        {
            this.ThrowIfDisposed();
            return this._range.Text;
        }

        public bool HasChanged()
        {
            this.ThrowIfDisposed();
            return this.HasChangedCore();
        }

        /// <summary>
        /// Any failure while reading the text counts as changed, so a range that can no longer be
        /// read is treated as edited.
        /// </summary>
        protected virtual bool HasChangedCore()
        {
            try
            {
                return this.GetText() != this._originalText;
            }
            catch
            {
                return true;
            }
        }

        public bool HasSelection()
        {
            this.ThrowIfDisposed();
            return this.HasSelectionCore();
        }

        /// <summary>
        /// Compares against the other wrapper's automation range. For a RangeWrapper argument,
        /// GetRange throws if that wrapper is disposed.
        /// </summary>
        public bool InRange(IOfficeRange range)
        {
            this.ThrowIfDisposed();
            return this._range.InRange(range.GetRange());
        }

        public void Mark()
        {
            this.IsMarked = true;
        }

        public void UnMark()
        {
            this.IsMarked = false;
            // SetUnMarked is raised on every call, even when the range was already unmarked.
            this.SetUnMarked?.Invoke(this, EventArgs.Empty);
        }

        public void MarkNotStrong()
        {
            this.RaiseMarkStrongChanged(false);
        }

        public void MarkStrong()
        {
            this.RaiseMarkStrongChanged(true);
        }

        public void NotifyClicked(object sender, Point point, HighlightsOverlay.IOverlaidWindow window)
        {
            // Handlers receive the sender given here, not this wrapper, together with the window
            // and click point.
            this.OnClicked?.Invoke(sender, new RangeClickedEventArgs(window, point));
        }

        public void ScrollIntoView()
        {
            ThrowIfDisposed();
            this._range.ScrollIntoView();
        }

        public void Select()
        {
            this.ThrowIfDisposed();
            this.SelectCore();
        }

        public void SelectEnd()
        {
            this.ThrowIfDisposed();
            this.SelectEndCore();
        }

        public void SetFocus()
        {
            this.ThrowIfDisposed();
            this._range.Focus();
        }

        /// <summary>
        /// VisibilityChanged is raised only when the flag actually flips.
        /// </summary>
        public void SetInvisible(bool isInvisible = true)
        {
            if (this.IsInvisible != isInvisible)
            {
                this.IsInvisible = isInvisible;
                RaiseVisibilityChanged();
            }
        }

        /// <summary>
        /// Must be called on the automation thread, as VerifyAccess checks. The keep-alive bracket
        /// stops a range disposal during the write from nulling _range under the subclass. Null
        /// text becomes empty, which the typing paths treat as deleting the selection.
        /// </summary>
        public void SetText(string text, bool placeCursorAfterNewText)
        {
            this.ThrowIfDisposed();

            AutomationThread.Current.VerifyAccess();

            this.BeginKeepAlive();

            try
            {
                this.SetTextCore(text ?? string.Empty);
            }
            finally
            {
                this.EndKeepAlive();
            }
        }

        /// <summary>
        /// Invisibility always wins, and filtering counts only when ignoreFiltering is false. For
        /// example, visible but filtered gives false normally and true with ignoreFiltering.
        /// </summary>
        public bool ShouldBeVisible(bool ignoreFiltering = false)
        {
            if (this.IsInvisible)
            {
                return false;
            }

            if (!ignoreFiltering && this.IsFilteredOut)
            {
                return false;
            }

            return true;
        }

        public void UpdateOriginalText()
        {
            throw new NotSupportedException();
        }

        protected void RaiseVisibilityChanged()
        {
            // Handlers get null event args.
            this.VisibilityChanged?.Invoke(this, null);
        }

        protected void ThrowIfDisposed()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        protected void RaiseMarkStrongChanged(bool isStrong)
        {
            // The sender carries the state: it is this wrapper when marked strong and null
            // otherwise. The event args are null in both cases, so handlers must read the sender.
            MarkedStrongChanged?.Invoke(isStrong ? this : null, null);
        }

        private void OnRangeDisposed(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void BeginKeepAlive()
        {
            _keepAliveLevel++;
        }

        /// <summary>
        /// When the outermost SetText ends and a dispose was requested during it, the deferred
        /// Dispose runs now.
        /// </summary>
        private void EndKeepAlive()
        {
            _keepAliveLevel--;
            if (_pendingDispose && !KeepAlive)
            {
                Dispose();
            }
        }
        protected abstract IRange GetParagraphRangeCore();

        protected abstract int GetStartRelativeToParagraphCore();

        protected abstract bool HasSelectionCore();

        protected abstract void SelectCore();

        protected abstract void SelectEndCore();

        protected abstract void SetTextCore(string text);
    }
}
