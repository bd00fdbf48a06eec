/*
 * Draws highlight underlines and backgrounds for tag ranges into a single DrawingVisual child laid
 * over a text editor window. Tag-cache and interaction events mostly just set a dirty flag or
 * queue newly visible tags, and a 200 ms render-priority timer calls UpdateHighlights, which
 * repaints only when the flag is set and no update or debounced scroll redraw is pending.
 * ForceRedraw cancels the previous update and starts a new one on the window's text task runner
 * under an async lock. That update recomputes positions and finds the first on-screen tag by a
 * document-offset scan, a binary search or a search around a known item. It then widens to
 * neighbouring tags and publishes the visible set to the tag cache. Pens and brushes are frozen
 * and cached statically per colour, so every instance shares them.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using MelmeFen;
using MelmeFen.Highlights;
using MelmeFen.Office;
using MelmeFen.Utils;
using Debouncer = MelmeFen.Utils.Debouncer;
using MelmeFen.ViewModels.Tags;
using MelmeFen.UserInteractions;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Linq;
using Window = System.Windows.Window;
using Color = System.Drawing.Color;
using System;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;

namespace MelmeFen.HighlightsOverlay
{
    /// <summary>
    /// Shows the highlights over the editable text panel
    /// </summary>
    internal class HighlightOverlayElement : FrameworkElement, IDisposable
    {
        /// <summary>
        /// Frozen dash pattern shared by every dashed underline pen.
        /// </summary>
        private static readonly DashStyle _dashStyle = CreateDashStyle();
        /// <summary>
        /// Zero-width transparent outline, so DrawRectangle paints only the fill of background
        /// rectangles.
        /// </summary>
        private static readonly Pen _transparent = CreateTransparentPen();
        private const double UnderlineThickness = 2.0;
        /// <summary>
        /// The four colour caches are static, have no eviction and gain one entry per distinct
        /// System.Drawing.Color ever requested.
        /// </summary>
        private static readonly Dictionary<System.Drawing.Color, Pen> _underlinePenCache = new Dictionary<System.Drawing.Color, Pen>();
        private static readonly Dictionary<System.Drawing.Color, Pen> _dashedUnderlinePenCache = new Dictionary<System.Drawing.Color, Pen>();
        private static readonly Dictionary<System.Drawing.Color, Brush> _backgroundBrushCache = new Dictionary<System.Drawing.Color, Brush>();
        private static readonly Dictionary<System.Drawing.Color, Brush> _strongBackgroundBrushCache = new Dictionary<System.Drawing.Color, Brush>();
        /// <summary>
        /// Serialises the bodies of CreateUpdateTask so two forced updates never compute positions
        /// at the same time.
        /// </summary>
        private readonly AsyncLock _updateLock = new AsyncLock();
        private readonly HighlightTagCache _tagCache;
        private readonly IHighlightPositionCalculator _highlightPositionCalculator;
        private readonly VisualCollection _visualCollection;
        /// <summary>
        /// Set by event handlers and forced redraws; cleared only by UpdateHighlights after it has
        /// drawn, and checked by it first so an unchanged overlay is not repainted on every timer
        /// tick.
        /// </summary>
        private bool _isVisualDirty;
        private readonly IOverlaidWindow _window;
        /// <summary>
        /// Source for the most recent forced update; ForceUpdate cancels the previous source before
        /// replacing it, so only the newest update runs to completion.
        /// </summary>
        private CancellationTokenSource _updateCancellationTokenSource;

        /// <summary>
        /// True while Update recomputes positions; UpdateHighlights returns early while it is set,
        /// so drawing never interleaves with a position pass.
        /// </summary>
        private bool _updating;
        private readonly HighlightsOverlayWindowBase _parentWindow;
        private bool _disposed;
        private readonly Debouncer _debouncer = new Debouncer();
        /// <summary>
        /// Range that gets the 50% alpha background instead of its normal one; DrawRange compares
        /// it by reference.
        /// </summary>
        private IOfficeRange _strongElement;
        private bool _isAdded;
        /// <summary>
        /// Tags waiting to join the tag cache's visible set; filled by EnqueueVisibleRange and
        /// drained by ProcessPendingVisibleRanges.
        /// </summary>
        private readonly Queue<DocTagViewModel> _pendingVisibleRanges = new Queue<DocTagViewModel>();
        /// <summary>
        /// First position of each drawn tag, kept only when accessibility was enabled at
        /// construction.
        /// </summary>
        private readonly List<HighlightPosition> _highlights = new();
        /// <summary>
        /// Read once, so a later change to the setting does not affect this instance.
        /// </summary>
        private readonly bool _accessibilityEnabled = AccessibilitySettings.IsEnabled;
        /// <summary>
        /// View zoom seen at the end of the last UpdateVisiblePositions pass, used to detect a
        /// resize or zoom change.
        /// </summary>
        private double _lastViewZoom;
        /// <summary>
        /// Drives UpdateHighlights; set to null when the window handle is gone or on Dispose, after
        /// which nothing redraws from the timer.
        /// </summary>
        private IDispatcherTimer _redrawTimer;
        /// <summary>
        /// Only created in the Windows app for windows without visible-window support; when null,
        /// EnqueueVisibleRange uses the debouncer instead.
        /// </summary>
        private DispatcherTimer _processPendingVisibleRangesTimer;
        private bool _showTags;
        private readonly IUserInteractions _interactions;

        public HighlightOverlayElement(IOverlaidWindow window, HighlightsOverlayWindowBase parentWindow,
            HighlightTagCache tagCache, IHighlightPositionCalculator highlightPositionCalculator, IUserInteractions interactions)
        {
            // Subscribes to interaction and tag-cache events, creates the single visual child and
            // starts the redraw timer before any event can arrive through the parent window.
            _window = window;
            _parentWindow = parentWindow;
            _tagCache = tagCache;
            _highlightPositionCalculator = highlightPositionCalculator;
            _interactions = interactions;
            _interactions.RephraseTargetChanged += HandleRephraseTargetChanged;
            _tagCache.VisibleTagRemoved += HandleVisibleTagRemoved;
            _tagCache.VisibleTagChanged += HandleVisibleTagChanged;
            _tagCache.VisibleTagAdded += HandleVisibleTagAdded;
            _tagCache.VisibleTagsCleared += HandleVisibleTagsCleared;
            _tagCache.VisibleTagStrongChanged += HandleVisibleTagStrongChanged;
            _tagCache.VisibleTagStyleChanged += HandleVisibleTagStyleChanged;
            // Exactly one DrawingVisual is held; DrawRange and RedrawHighlights reach it as
            // GetVisualChild(0), so this index must stay 0.
            _visualCollection = new VisualCollection(this) { new DrawingVisual() };
            // Aliased edges keep the 2-unit underlines from being anti-aliased across pixel
            // boundaries.
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
            AutomationProperties.SetAutomationId(this, nameof(HighlightOverlayElement));
            CreateRedrawTimer();
            if (PwaConfig.IsWindowsApp)
            {
                // In the Windows app the redraw timer follows the parent window's visibility,
                // stopping while it is hidden.
                _parentWindow.IsVisibleChanged += OnParentWindowIsVisibleChanged;
                if (!_window.SupportsVisibleWindow)
                {
                    // Ticks every 200 ms at background priority on the text task runner's
                    // dispatcher; it is not started here but by the first EnqueueVisibleRange, and
                    // stops itself when the queue is empty.
                    _processPendingVisibleRangesTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(200),
                        DispatcherPriority.Background, ProcessPendingVisibleRangesTimer_Tick, _window.TextTaskRunner.Dispatcher);
                }
            }
        }

        internal bool ShowTags
        {
            get => _showTags;
            set
            {
                // Only a real change marks the visual dirty; when false, UpdateHighlights draws an
                // empty tag list, so only a rephrase target stays drawn.
                if (_showTags != value)
                {
                    _showTags = value;
                    _isVisualDirty = true;
                }
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The custom peer is used only when accessibility was enabled at construction;
            // otherwise the default from FrameworkElement is returned.
            if (!_accessibilityEnabled)
            {
                return base.OnCreateAutomationPeer();
            }
            return new HighlightOverlayElementAutomationPeer(this);
        }

        private void HandleRephraseTargetChanged(object sender, EventArgs e)
        {
            // A new target gets positions from a fresh highlighter cache with no relative move; a
            // null target just forces a redraw, which then draws no target.
            var target = _interactions.RephraseTarget;
            if (target != null)
            {
                target.Positions = GetHighlightPositions(target, _highlightPositionCalculator.CreateHighlighterCache(), false);
            }
            _isVisualDirty = true;
        }

        // ReSharper disable once UnusedParameter.Local
        private void HandleVisibleTagStrongChanged(object sender,DocTagViewModel e)
        {
            // A null argument clears the strong range; otherwise the tag's range gets the strong
            // background on the next redraw, unless a rephrase target with positions is drawn,
            // since RedrawHighlights clears it then.
            if (e != null)
            {
                _strongElement = e.Range;
            }
            else
            {
                _strongElement = null;
            }
            _isVisualDirty = true;
        }

        // ReSharper disable once UnusedParameter.Local
        private void HandleVisibleTagStyleChanged(object sender, EventArgs e)
        {
            _isVisualDirty = true;
        }

        // ReSharper disable once UnusedParameter.Local
        private void HandleVisibleTagAdded(object sender, TagAddedEventArgs e)
        {
            // When visibility is unknown and the window can report its visible screen limits, the
            // tag is left for UpdateVisiblePositions to find; otherwise it is queued immediately.
            if (e.VisibilityUnknown && _window.SupportsVisibleWindow)
            {
                return;
            }
            EnqueueVisibleRange(e.Tag);
        }

        // ReSharper disable once UnusedParameter.Local
        private void HandleVisibleTagChanged(object sender, DocTagViewModel e)
        {
            // A tag that became visible but is missing from the current visible set is queued so
            // it joins the set; the dirty flag is set either way.
            if (e.IsInvisible == false && _tagCache.CurrentVisibleTags.Contains(e) == false)
            {
                EnqueueVisibleRange(e);
            }
            _isVisualDirty = true;
        }
        // ReSharper disable once UnusedParameter.Local
        private void HandleVisibleTagRemoved(object sender, DocTagViewModel e)
        {
            _isVisualDirty = true;
        }

        // ReSharper disable once UnusedParameter.Local
        private void HandleVisibleTagsCleared(object sender, EventArgs e)
        {
            _isVisualDirty = true;
        }

        private void EnqueueVisibleRange(DocTagViewModel tag)
        {
            // Null tags and tags without a range are ignored; positions are computed now so
            // off-screen tags are never queued.
            if (tag != null)
            {
                if (tag.Range != null)
                {
                    tag.Range.Positions = GetHighlightPositions(tag.Range, _highlightPositionCalculator.CreateHighlighterCache(), false);
                    if (tag.Range.Positions != null) // if range is scrolled out of the editor, positions is null
                    {
                        _pendingVisibleRanges.Enqueue(tag);
                        // Timer mode: the timer is started only if idle, so tags queued within one
                        // 200 ms interval are drained together on the next tick.
                        if (_processPendingVisibleRangesTimer != null) // Windows timer based processing
                        {
                            if (_processPendingVisibleRangesTimer.IsEnabled == false)
                            {
                                _processPendingVisibleRangesTimer.Start();
                            }
                        }
                        else // Event based processing (for Office)
                        {
                            // Event mode: the drain is handed to the debouncer with a 200 ms
                            // delay, and the drain itself is posted to the text task runner rather
                            // than run on the debouncer's callback.
                            _debouncer.Debounce(200, x =>
                            {
                                _window.TextTaskRunner.BeginInvoke(ProcessPendingVisibleRanges);
                            });
                        }
                    }
                }
            }
        }

        private void ProcessPendingVisibleRanges()
        {
            // Nothing queued means nothing changes, so SetVisibility is not called and the visual
            // is not dirtied.
            if (_pendingVisibleRanges.Count == 0)
            {
                return;
            }
            // Starts from a copy of the current visible tags and appends queued ones, skipping
            // disposed tags and ones already present, so SetVisibility receives the whole new set
            // rather than just the additions.
            var newVisibleRanges = _tagCache.CurrentVisibleTags.ToList();
            while (_pendingVisibleRanges.Count > 0)
            {
                var range = _pendingVisibleRanges.Dequeue();
                if (!range.IsDisposed && !newVisibleRanges.Contains(range))
                {
                    newVisibleRanges.Add(range);
                }
            }
            // this must be run in UI thread since it raises events that call some Dispatcher.BeginInvoke
            // i.e. SpellingUI that renders new flyouts
            _tagCache.SetVisibility(newVisibleRanges);
            _isVisualDirty = true;
        }

        private void ProcessPendingVisibleRangesTimer_Tick(object sender, EventArgs e)
        {
            // The timer runs only while work is queued; an empty queue on a tick stops it until
            // EnqueueVisibleRange starts it again.
            if (_pendingVisibleRanges.Count == 0)
            {
                _processPendingVisibleRangesTimer.Stop();
                return;
            }
            ProcessPendingVisibleRanges();
        }

        private HighlightPosition[] GetHighlightPositions(IOfficeRange r, IHighlighterCache c, bool canJustMoveRelative)
        {
            // Positions are computed relative to the window's top-left bounds and copied into an
            // array that is stored on the range.
            var rectangles = _highlightPositionCalculator.GetHighlightPositions(
                r, c, _window, _window.Bounds.Top, _window.Bounds.Left, canJustMoveRelative);
            return rectangles.ToArray();
        }

        protected override int VisualChildrenCount => _visualCollection.Count;

        /// <summary>
        /// While set, the redraw timer leaves the element hidden; UpdateHighlights shows it and
        /// clears the flag after its next redraw, so the element appears only with fresh
        /// highlights.
        /// </summary>
        public bool SetVisibleOnRedraw { get; set; }
        /// <summary>
        /// While true, UpdateHighlights skips drawing and the dirty flag stays set, so the redraw
        /// happens on the first tick after this is cleared.
        /// </summary>
        public bool DebouncedScrollRedrawPending { get; set; }

        internal IReadOnlyList<HighlightPosition> Highlights => _highlights;

        /// <summary>
        /// Occurs when the user begins pressing the left mouse button while over the text editor
        /// </summary>
        internal event EventHandler MouseLeftButtonDownInEditor;

        /// <summary>
        /// Occurs when the user releases the left mouse button while over the text editor
        /// </summary>
        internal event HandledEventHandler MouseLeftButtonUpInEditor;

        /// <summary>
        /// Raised only when accessibility is enabled, after each completed redraw, so listeners can
        /// read Highlights.
        /// </summary>
        internal event EventHandler HighlightsUpdated;

        private void RedrawTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // After Dispose the timer may still tick once; this guard stops it from touching
                // disposed state.
                if (_disposed)
                {
                    return;
                }

                if (!IsTextEditorVisible)
                {
                    // A hidden editor hides the element, but UpdateHighlights still runs below so
                    // a pending dirty state is drawn.
                    Visibility = Visibility.Hidden;
                }
                else
                {
                    // A zero handle means the window no longer exists, so the timer is disposed
                    // and dropped; this tick still finishes and hides nothing.
                    if (_window.GetHwnd() == System.IntPtr.Zero)
                    {
                        _redrawTimer?.Dispose();
                        _redrawTimer = null;
                    }

                    // When SetVisibleOnRedraw is set, visibility is left to UpdateHighlights so
                    // the element is not shown with stale highlights.
                    if (Visibility != Visibility.Visible && SetVisibleOnRedraw == false)
                    {
                        Visibility = Visibility.Visible;
                    }
                }

                UpdateHighlights();
            }
            catch (Exception) { }
        }

        private bool IsTextEditorVisible
        {
            get
            {
                // The Windows app judges visibility by the overlay's parent window; other hosts by
                // the text editor itself.
                if (PwaConfig.IsWindowsApp)
                {
                    return _parentWindow.IsVisible;
                }
                else
                {
                    return _window.TextEditor.IsVisible;
                }
            }
        }
        private void CreateRedrawTimer()
        {
            // Render priority with a 200 ms interval, started immediately, so a dirty visual is
            // repainted within about 200 ms.
            _redrawTimer = DispatcherTimerFactory.CreateTimer(DispatcherPriority.Render);
            _redrawTimer.Interval = TimeSpan.FromMilliseconds(200);
            _redrawTimer.Tick += RedrawTimer_Tick;
            _redrawTimer.Start();
        }

        /// <summary>
        /// Redraws the highlights of the visible tags when the visual is dirty
        /// </summary>
        private void UpdateHighlights(CancellationToken updateCancellationToken = new CancellationToken())
        {
            if (!_isVisualDirty)
            {
                return;
            }
            if (_updating || DebouncedScrollRedrawPending)
            {
                return;
            }
            // Tags are drawn only when ShowTags is on; RedrawHighlights still draws the rephrase
            // target with the empty list.
            var visibleHighlights = _showTags ? _tagCache.CurrentVisibleTags : Array.Empty<DocTagViewModel>();
            RedrawHighlights(visibleHighlights, updateCancellationToken);
            if (SetVisibleOnRedraw)
            {
                SetVisibleOnRedraw = false;
                Visibility = Visibility.Visible;
            }
            _isVisualDirty = false;
            if (_accessibilityEnabled)
            {
                HighlightsUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        private static DashStyle CreateDashStyle()
        {
            // Dashes are in units of pen thickness, so with the 2.0 underline thickness this gives
            // 6 units drawn and 2 units skipped.
            var result = new DashStyle(new[] { 3.0, 1.0 }, 0.0);
            result.Freeze();
            return result;
        }

        private static Pen CreateTransparentPen()
        {
            var pen = new Pen(Brushes.Transparent, 0.0);
            pen.Freeze();
            return pen;
        }

        private static Pen GetUnderlinePen(Color color)
        {
            // The colour's alpha is dropped, so every underline is opaque whatever alpha the
            // colour carries.
            if (!_underlinePenCache.TryGetValue(color, out var result))
            {
                result = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B)), UnderlineThickness);
                result.Freeze();
                _underlinePenCache[color] = result;
            }
            return result;
        }

        private static Pen GetDashedUnderlinePen(Color color)
        {
            if (!_dashedUnderlinePenCache.TryGetValue(color, out var result))
            {
                // Flat dash caps keep each dash exactly its pattern length instead of extending it
                // by cap ends.
                result = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B)), UnderlineThickness)
                {
                    DashStyle = _dashStyle,
                    DashCap = PenLineCap.Flat
                };
                result.Freeze();
                _dashedUnderlinePenCache[color] = result;
            }
            return result;
        }

        private static Brush GetBackgroundBrush(Color color)
        {
            if (!_backgroundBrushCache.TryGetValue(color, out var result))
            {
                // Translucent colours keep their own alpha; fully opaque ones get alpha 13, about
                // 5%. For example, A=255 gives 13, while A=60 stays 60.
                result = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A < 255 ? color.A : (byte)13, color.R, color.G, color.B));
                result.Freeze();
                _backgroundBrushCache[color] = result;
            }
            return result;
        }

        private static Brush GetStrongBackgroundBrush(Color color)
        {
            if (!_strongBackgroundBrushCache.TryGetValue(color, out var result))
            {
                // The strong background always uses alpha 128, about 50%, whatever the colour's
                // own alpha.
                result = new SolidColorBrush(System.Windows.Media.Color.FromArgb(128, color.R, color.G, color.B));
                result.Freeze();
                _strongBackgroundBrushCache[color] = result;
            }
            return result;
        }

        private void DrawRange(IOfficeRange range, int overlappingLevel, DrawingContext context = null)
        {
            // Without a supplied context this opens the visual itself, which replaces everything
            // drawn there before with this one range; the finally closes only a context opened
            // here.
            DrawingContext drawingContext = context ?? ((DrawingVisual)GetVisualChild(0)).RenderOpen();
            if (range.Positions == null)
            {
                return;
            }
            try
            {
                if (range.ShouldBeVisible(false))
                {
                    var positions = range.Positions.ToList();

                    // Overlapping tags (level above 0) move their underline 3 units lower and
                    // extend their background 3 units downward so the two highlights stay
                    // distinguishable.
                    var verticalOffsetForMultiHighlight = overlappingLevel > 0 ? 3.0 : 0;

                    var placement = _window.HighlightPlacement;
                    if (range.UnderlineStyle == RangeUnderlineStyle.Double)
                    {
                        Pen underlinePen = GetUnderlinePen(range.UnderlineColor);
                        foreach (var pos in positions)
                        {
                            var pr = pos.Position;
                            double underlineYTop = pr.Y + pr.Height + 2.0;
                            double underlineYBottom = pr.Y + pr.Height - 2.0;
                            double underlineX = pr.X;
                            drawingContext.DrawLine(underlinePen, new System.Windows.Point(underlineX, underlineYTop), new System.Windows.Point(underlineX + pr.Width, underlineYTop));
                            drawingContext.DrawLine(underlinePen, new System.Windows.Point(underlineX, underlineYBottom), new System.Windows.Point(underlineX + pr.Width, underlineYBottom));
                        }
                    }
                    else if (range.UnderlineStyle == RangeUnderlineStyle.Single || range.UnderlineStyle == RangeUnderlineStyle.DashedSingle)
                    {
                        Pen underlinePen = range.UnderlineStyle == RangeUnderlineStyle.DashedSingle ? GetDashedUnderlinePen(range.UnderlineColor) : GetUnderlinePen(range.UnderlineColor);
                        foreach (var pos in positions)
                        {
                            var pr = pos.Position;
                            // Single underline at the bottom edge plus overlap offset, raised 2
                            // units when drawn inside the bounding box. For example, Y=100,
                            // Height=20, level 1 and inside placement give 100+20+3-2=121.
                            double underlineY = pr.Y + pr.Height + verticalOffsetForMultiHighlight;
                            if (placement == HighlightPlacement.InsideBoundingBox) underlineY -= 2;
                            double underlineX = pr.X;
                            drawingContext.DrawLine(underlinePen, new System.Windows.Point(underlineX, underlineY), new System.Windows.Point(underlineX + pr.Width, underlineY));
                        }
                    }

                    // Backgrounds are drawn after underlines in the same context, so they paint
                    // over the underline for the same range; both take their colour from
                    // UnderlineColor.
                    var isStrongBackground = range == _strongElement;
                    if (isStrongBackground || range.BackgroundStyle == RangeBackgroundStyle.Solid)
                    {
                        var brush = isStrongBackground ? GetStrongBackgroundBrush(range.UnderlineColor) : GetBackgroundBrush(range.UnderlineColor);
                        foreach (var pos in range.Positions)
                        {
                            var pr = pos.Position;
                            double left = pr.X;
                            double top = pr.Y;
                            double width = pr.Width;
                            double height = pr.Height + verticalOffsetForMultiHighlight;
                            // Only strong backgrounds move up 2 units inside the bounding box,
                            // matching the raised underline.
                            if (placement == HighlightPlacement.InsideBoundingBox && isStrongBackground) top -= 2;
                            Rect rect = new Rect(left, top, width, height);
                            drawingContext.DrawRectangle(brush, _transparent, rect);
                        }
                    }
                }
            }
            finally
            {
                if (context == null)
                {
                    drawingContext.Close();
                }
            }
        }

        private void RedrawHighlights(IReadOnlyList<DocTagViewModel> visibleHighlights,
            CancellationToken updateCancellationToken)
        {
            if (_accessibilityEnabled)
            {
                // Cleared before the early return, so with nothing to draw the accessibility list
                // is empty.
                _highlights.Clear();
            }

            IOfficeRange rephraseTarget = _interactions.RephraseTarget;
            if (visibleHighlights == null && rephraseTarget == null)
            {
                return;
            }
            // One context is opened for the whole pass; opening it discards the previous drawing,
            // and disposing it commits what was drawn, including a partial set when cancellation
            // stops the loop.
            using (DrawingContext drawingContext = ((DrawingVisual)GetVisualChild(0)).RenderOpen())
            {
                // The rephrase target is drawn first at level 0 and clears the strong range, so no
                // tag gets a strong background while a target with positions is shown.
                if (rephraseTarget?.Positions is { Length: not 0 })
                {
                    _strongElement = null;
                    DrawRange(rephraseTarget, 0, drawingContext);
                }
                foreach (var tag in visibleHighlights)
                {
                    // Cancelling returns inside the using block, so the visual keeps only the tags
                    // drawn so far.
                    if (updateCancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    if (tag.Range != null)
                    {
                        DrawRange(tag.Range, tag.OverlappingLevel, drawingContext);
                        if (_accessibilityEnabled)
                        {
                            // Only the first position of each tag is recorded, giving one entry
                            // per drawn tag for the automation peer.
                            var position = tag.Range.Positions?.First();
                            if (position != null)
                            {
                                _highlights.Add(position);
                            }
                        }
                    }
                }
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualCollection[index];
        }

        public void ForceRedraw(double height, bool canJustUpdateFromTop)
        {
            // Marks the visual dirty before starting the update so the next timer tick repaints
            // even if the update is cancelled.
            _isVisualDirty = true;
            ForceUpdate(height, canJustUpdateFromTop);

            // A scroll-style redraw hides any open popup with the Scroll reason, except while text
            // is being set; the hide is posted to TaskRunner.Instance.
            if (canJustUpdateFromTop && PwaConfig.SetTextInProgress == false)
            {
                TaskRunner.Instance.BeginInvoke(() =>
                {
                    _interactions.HidePopup(HidePopupReason.Scroll);
                });
            }
        }

        /// <summary>
        /// Updates the position of all tags using the UI thread 
        /// </summary>
        private async Task Update(double height, bool canJustUpdateFromTop, CancellationToken cancellationToken)
        {
            // Positions are read from the document, so this must run on the text task runner's
            // thread.
            _window.TextTaskRunner.VerifyAccess();
            // Set before the try and reset in the finally, so the redraw timer is blocked only for
            // the length of this pass.
            _updating = true;
            try
            {
                // Forcing false means every position here is recomputed fully rather than moved
                // relative to the previous one.
                canJustUpdateFromTop = false;   // disabled from 2.2.2316.17396 because it doesn't have enough gain to compensate for the
                // possibility of a flickering
                using (var currentRanges = _tagCache.GetCurrentRangesArray())
                {
                    // The ranges snapshot is disposed as soon as the positions pass finishes.
                    UpdateVisiblePositions(height, cancellationToken, canJustUpdateFromTop, currentRanges);
                }
                await TaskRunner.Instance.InvokeAsync(() =>
                {
                    UpdateHighlights(cancellationToken);
                }, cancellationToken);
            }
            catch (OperationCanceledException)
            {

            }
            catch
            {
                //ignored
            }
            finally
            {
                // Reset even after cancellation or a swallowed failure, so the redraw timer can
                // draw again.
                _updating = false;
            }
        }

        private void ForceUpdate(double height, bool canJustUpdateFromTop)
        {
            if (_disposed)
            {
                return;
            }
            // The previous source is cancelled so its pass stops at its next check; the new token
            // goes only to the new pass.
            _updateCancellationTokenSource?.Cancel();
            var newCancellationTokenSource = new CancellationTokenSource();
            _updateCancellationTokenSource = newCancellationTokenSource;
            _isVisualDirty = true;
            // The task is not awaited, so ForceUpdate returns before any position work starts.
            CreateUpdateTask(height, canJustUpdateFromTop, newCancellationTokenSource.Token);
        }

        private async Task CreateUpdateTask(double height, bool canJustUpdateFromTop, CancellationToken cancellationToken)
        {
            // Moves onto the text task runner before touching document positions.
            await ThreadSwitcher.SwitchTo(_window.TextTaskRunner, DispatcherPriority.Normal);
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Ensure that updates are not executed by multiple threads at the same time
            using (await _updateLock.LockAsync().WithUIContext())
            {
                // Checked again after acquiring the lock, because a newer ForceUpdate may have
                // cancelled this pass while it waited.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                await Update(height, canJustUpdateFromTop, cancellationToken).WithUIContext();

                // The yield stays inside the lock, so the next queued update starts only after the
                // host has had a turn.
                if (PwaConfig.IsOffice)
                {
                    // Yield so it runs in the background
                    // otherwize it will cause Excel to freeze
                    await _window.TextTaskRunner.Yield();
                }
            }

        }

        private void UpdateVisiblePositions(double height, CancellationToken updateCancellationToken, bool canJustUpdateFromTop, VirtualTagArray currentRanges)
        {
            _window.TextTaskRunner.VerifyAccess();
            // One fresh highlighter cache is shared by every position computation in this pass.
            var cache = _highlightPositionCalculator.CreateHighlighterCache();
            var currentViewZoom = cache.GetViewZoom(_window);
            canJustUpdateFromTop = canJustUpdateFromTop && currentViewZoom == _lastViewZoom; // Cannot use simple scroll if window was resized
            if (_isAdded) //an element was added during an update.
            {
                _isAdded = false;
            }

            // Builds the search comparer: it stores freshly computed positions on the range and
            // returns -2 when there are none, which makes BinarySearchIterative give up; otherwise
            // it returns ComparePositionsWithVisibleScreen's 0, +1 or -1.
            Func<IOfficeRange, int> Compare()
            {
                return (range) =>
                {
                    range.Positions = GetHighlightPositions(range, cache, canJustUpdateFromTop);
                    if (range.Positions == null || range.Positions.Any() == false)
                    {
                        return -2;
                    }
                    return ComparePositionsWithVisibleScreen(range, height);
                };
            }

            // Searches in order: an offset scan against the visible screen, then a binary search
            // assuming tags run top to bottom, then a search around a known visible item. A -1
            // without positionFailed means nothing is visible, and no fallback runs.
            var firstVisibleTag = SearchFromVisibleScreen(currentRanges, Compare(), out bool positionFailed, updateCancellationToken, out var visibleScreenOffsets);
            if (positionFailed)
            {
                firstVisibleTag = BinarySearchIterative(currentRanges, Compare(), out positionFailed, updateCancellationToken);
            }

            if (updateCancellationToken.IsCancellationRequested)
            {
                return;
            }

            //If window resized to smaller
            if (positionFailed)
            {
                // The fallback reuses the cache's known visible item as a starting point, with a
                // comparer that skips the empty-position check.
                IOfficeRange knownItem = _tagCache.GetKnownVisibleItem();

                firstVisibleTag = SearchFromKnownItem(knownItem, range =>
                {
                    range.Positions = GetHighlightPositions(range, cache, canJustUpdateFromTop);
                    return ComparePositionsWithVisibleScreen(range, height);
                }, updateCancellationToken, currentRanges);
            }

            // From the first visible tag the set widens backward, then forward; the list is
            // therefore not in document order.
            List<DocTagViewModel> updatedVisibleTags = new List<DocTagViewModel>();
            if (currentRanges.Any() && firstVisibleTag >= 0)
            {
                updatedVisibleTags.Add(currentRanges[firstVisibleTag]);
                var consecutiveInvisible = 0;
                for (var i = firstVisibleTag - 1; i >= 0; i--)
                {
                    if (updateCancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    var range = currentRanges[i];
                    if (range.Range == null)
                    {
                        continue;
                    }

                    // The counter is never reset by a visible tag, so after four off-screen tags
                    // in a direction the rest have their positions cleared. For example, if tags
                    // i-1 to i-4 are all off-screen, tag i-5 and earlier get null positions.
                    if (consecutiveInvisible > 3) //we check up to 3 previous tags
                    {
                        range.Range.Positions = null;
                        continue;
                    }
                    range.Range.Positions = GetHighlightPositions(range.Range, cache, canJustUpdateFromTop);
                    // Disposed tags still get positions computed but are neither added nor
                    // counted.
                    if (range.IsDisposed)
                    {
                        continue;
                    }
                    if (ComparePositionsWithVisibleScreen(range.Range, height) != 0)
                    {
                        consecutiveInvisible++;
                    }
                    else
                    {
                        updatedVisibleTags.Add(range);
                    }
                }

                consecutiveInvisible = 0;
                var maximum = currentRanges.Length;
                for (var i = firstVisibleTag + 1; i < maximum; i++)
                {
                    if (updateCancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    var range = currentRanges[i];
                    if (range.Range == null)
                    {
                        continue;
                    }

                    if (consecutiveInvisible > 3) //we check up to 3 next tags
                    {
                        range.Range.Positions = null;
                        continue;
                    }
                    // Going forward, invisible or unmarked ranges are skipped without computing
                    // positions or counting them; the backward pass has no such check.
                    if (range.Range.IsInvisible || !range.Range.IsMarked)
                    {
                        continue;
                    }
                    range.Range.Positions = GetHighlightPositions(range.Range, cache, canJustUpdateFromTop);
                    if (range.IsDisposed)
                    {
                        continue;
                    }
                    if (ComparePositionsWithVisibleScreen(range.Range, height) != 0)
                    {
                        consecutiveInvisible++;
                    }
                    else
                    {
                        updatedVisibleTags.Add(range);
                    }
                }
            }
            else if (currentRanges.Any() && _window.SupportsHighlights == false)
            {
                for (var i = 0; i < currentRanges.Length; i++)
                {
                    updatedVisibleTags.Add(currentRanges[i]);
                }
            }

            // Offsets are (-1, -1) when the visible screen limits were unavailable.
            _tagCache.SetVisibility(updatedVisibleTags, visibleScreenOffsets.Item1, visibleScreenOffsets.Item2);
            _lastViewZoom = currentViewZoom;
        }

        private int SearchFromVisibleScreen(VirtualTagArray currentRanges,
            Func<IOfficeRange, int> compare, out bool positionFailed, CancellationToken updateCancellationToken, out (int, int) visibleScreenRange)
        {
            // Without a window or visible-window support the offset scan cannot run, so
            // positionFailed sends the caller to the binary search.
            if (_window.Window == null || _window.SupportsVisibleWindow == false)
            {
                positionFailed = true;
                visibleScreenRange = (-1, -1);
                return -1;
            }
            // Screen limits are document offsets; -1 in either bound counts as failure.
            visibleScreenRange = _window.GetVisibleScreenLimitsAsDocPosition();
            if (visibleScreenRange.Item1 == -1 || visibleScreenRange.Item2 == -1)
            {
                positionFailed = true;
                return -1;
            }
            _tagCache.SetVisibilityRange(visibleScreenRange);
            positionFailed = false;
            bool visibleScreenRangeStartBehindItem = false;
            for (int index = 0, maximum = currentRanges.Length; index < maximum; index++) // find the index for the first tag that is visible
            {
                if (updateCancellationToken.IsCancellationRequested)
                {
                    return -1;
                }
                var doc = currentRanges[index];
                // Start and end are fetched lazily, so a tag skipped by the first test never
                // queries its start.
                var docStart = new Lazy<int>(() => doc.Range.GetStart(), false);
                var docEnd = new Lazy<int>(() => doc.Range.GetEnd(), false);
                if (!visibleScreenRangeStartBehindItem)
                {
                    // Tags ending at or before the first visible offset are skipped until the
                    // first tag that ends after it. With limits (1000, 2000), a tag at (900, 1000)
                    // is skipped but one at (950, 1010) is tested.
                    if (docEnd.Value <= visibleScreenRange.Item1)
                    {
                        continue;
                    }

                    visibleScreenRangeStartBehindItem = true;
                }

                // A tag overlaps when its start or end lies within the limits or it spans them
                // entirely; only then are its screen positions computed and checked.
                if ((docStart.Value >= visibleScreenRange.Item1
                     && docStart.Value <= visibleScreenRange.Item2)
                    || (docEnd.Value >= visibleScreenRange.Item1
                        && docEnd.Value <= visibleScreenRange.Item2)
                    || (docStart.Value <= visibleScreenRange.Item1 && docEnd.Value >= visibleScreenRange.Item2))
                {
                    if (compare.Invoke(doc.Range) == 0)
                    {
                        return index;
                    }
                }

                // Tags are assumed to be in ascending document order, so the first tag starting at
                // or after the last visible offset ends the scan.
                if (docStart.Value >= visibleScreenRange.Item2)
                {
                    break;
                }
            }
            return -1;
        }

        private int SearchFromKnownItem(IOfficeRange knownItem,
            Func<IOfficeRange, int> compare, CancellationToken updateCancellationToken, VirtualTagArray currentRanges)
        {
            var currentRangeLength = currentRanges.Length;
            if (knownItem != null)
            {
                // Searches outward from the known item, alternating after and before it. For a
                // known index 3 of 10 tags, the order is 3, 3, 4, 2, 5, 1, 6, 0, 7, 8, 9.
                var knownItemIndex = currentRanges.FindIndex(x => x.Range == knownItem);
                if (knownItemIndex != -1)
                {
                    var longestRemainingIndex = Math.Max(currentRangeLength - knownItemIndex, knownItemIndex);
                    for (var i = 0; i < longestRemainingIndex; i++)
                    {
                        if (updateCancellationToken.IsCancellationRequested)
                        {
                            return -1;
                        }
                        if (knownItemIndex + i < currentRangeLength && compare.Invoke(currentRanges[knownItemIndex + i].Range) == 0)
                        {
                            return knownItemIndex + i;
                        }
                        if (knownItemIndex - i >= 0 && compare.Invoke(currentRanges[knownItemIndex - i].Range) == 0)
                        {
                            return knownItemIndex - i;
                        }
                    }
                }
            }

            //but this could still be out of date position wise so we do a backup linear check for small pages
            if (currentRangeLength < 30)
            {
                for (var index = 0; index < currentRangeLength; index++)
                {
                    if (compare.Invoke(currentRanges[index].Range) == 0)
                    {
                        return index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// 0 means some positions fit into the visible area, +1 means the positions are above it, -1 means they are below it.
        /// </summary>
        private int ComparePositionsWithVisibleScreen(IOfficeRange range, double height)
        {

            // A rectangle is visible when it reaches below the top edge and starts above the
            // height. With height 500, a rectangle from 480 to 520 returns 0.
            if (range.Positions.Any(x => x.Position.Bottom > 0 && x.Position.Top < height))
            {
                return 0;
            }
            // With none visible, any rectangle ending above 0 marks the range as above (+1) even
            // if others lie below; otherwise the result is -1.
            if (range.Positions.Any(x => x.Position.Bottom < 0))
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Relies on comparison results being ordered along the array: +1 (above screen) moves
        /// right, -1 (below) moves left.
        /// </summary>
        public static int BinarySearchIterative(VirtualTagArray inputArray, Func<IOfficeRange, int> compare, out bool positionFailed, CancellationToken updateCancellationToken)
        {
            positionFailed = false;
            var left = 0;
            var right = inputArray.Length - 1;
            while (left <= right)
            {
                if (updateCancellationToken.IsCancellationRequested)
                {
                    return -1;
                }
                // For 8 tags the first probe is index 3; if it returns +1, the next is (4+7)/2 =
                // 5.
                var middle = (left + right) / 2;
                var dataToCheck = inputArray[middle];
                var check = compare.Invoke(dataToCheck.Range);
                if (check == 0)
                {
                    return middle;
                }
                if (check == -1)
                {
                    right = middle - 1;
                }
                else if (check == 1)
                {
                    left = middle + 1;
                }
                else
                {
                    // Any other result, such as -2 for a range without positions, aborts with
                    // positionFailed so the caller can try another search.
                    positionFailed = true;
                    return -1;
                }
            }
            // Narrowing to nothing returns -1 with positionFailed false, meaning no tag is on
            // screen.
            return -1;
        }

        /// <summary>
        /// Disposes and cancels pending redraws
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing.
            if (_disposed)
            {
                return;
            }
            try
            {
                // Stops the debouncer, the pending update and both timers, and detaches from the
                // parent window and interactions.
                _debouncer.Dispose();
                _updateCancellationTokenSource?.Cancel();
                _updateCancellationTokenSource?.Dispose();
                _redrawTimer?.Dispose();
                _redrawTimer = null;
                _processPendingVisibleRangesTimer?.Stop();
                _processPendingVisibleRangesTimer = null;
                _parentWindow.IsVisibleChanged -= OnParentWindowIsVisibleChanged;
                _interactions.RephraseTargetChanged -= HandleRephraseTargetChanged;
            }
            finally
            {
                // Set in the finally so a failing cleanup step still stops later timer ticks and
                // forced updates.
                _disposed = true;
            }
        }

        public void MarkStrong(IOfficeRange range)
        {
            // Does not mark the visual dirty, so the strong background appears only at the next
            // redraw triggered by another change.
            _strongElement = range;
        }

        public IOfficeRange GetRangeForScreenPosition(System.Drawing.Point pt)
        {
            // Both coordinates are divided by the horizontal scale and truncated. For example,
            // scale 1.5 and point (300, 150) give (200, 100).
            var zoomRatio = _window.GetScale().X;
            var point = new System.Drawing.Point((int)(pt.X / zoomRatio), (int)(pt.Y / zoomRatio));
            return _tagCache.GetRangeFromScreenPosition(point);
        }

        internal void HandleMouseLeftButtonDown(System.Drawing.Point point)
        {
            // The point is not used; listeners only learn that the button went down.
            MouseLeftButtonDownInEditor?.Invoke(this, EventArgs.Empty);
        }

        internal void HandleMouseLeftButtonUp(System.Drawing.Point point)
        {
            HandledEventArgs args = null;
            // Synchronous listeners get the first chance to claim the click; a handled click skips
            // the hit test.
            HandledEventHandler eventHandler = MouseLeftButtonUpInEditor;
            if (eventHandler != null)
            {
                args = new HandledEventArgs();
                eventHandler(this, args);
                if (args.Handled)
                {
                    return;
                }
            }

            // The hit test is posted to the element's dispatcher and Handled is checked again when
            // it runs; a hit notifies the range, a miss hides the popup.
            Dispatcher.BeginInvoke(new Action(delegate
            {
                if (args is { Handled: true })
                {
                    return;
                }
                var rangeForScreenPosition = GetRangeForScreenPosition(point);
                rangeForScreenPosition?.NotifyClicked(this, point, _window);
                if (rangeForScreenPosition == null)
                {
                    _interactions.HidePopup(HidePopupReason.Unknown);
                }
            }));
        }

        public void HandleMouseRightButtonDown(System.Drawing.Point point)
        {
            // Right-clicking hides an open popup unless the mouse is over the suggestions popup.
            if (_interactions.PopupIsVisible() && !_interactions.IsMouseOverSuggestionsPopup)
            {
                _interactions.HidePopup(HidePopupReason.Unknown);
            }
        }

        private void OnParentWindowIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Subscribed only in the Windows app, so the timer ticks only while the parent window
            // is visible.
            if ((bool)e.NewValue)
            {
                _redrawTimer?.Start();
            }
            else
            {
                _redrawTimer?.Stop();
            }
        }
    }
}
