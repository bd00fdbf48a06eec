/*
 * Ties the highlight overlay to an editor hosted through automation, repositioning and redrawing
 * it when the app window moves or the editor scrolls. Subscribing attaches position, scroll and
 * mouse handlers to the window listener and the editor's own listener, and unsubscribing detaches
 * them and disposes the window listener. Final position events redraw at once. Intermediate ones
 * hide the overlay and defer one redraw through a debouncer whose delay depends on the editor app.
 * Element.DebouncedScrollRedrawPending is shared by these paths, so a later final event cancels
 * queued hide and redraw work.
 */
using System;
using System.Runtime.CompilerServices;
using AutomationCommon;
using MelmeFen.Utils;

namespace MelmeFen.HighlightsOverlay
{
    internal class HighlightsOverlayWindow : HighlightsOverlayWindowBase
    {
        private EditorInfo _editorInfo;
        private WindowListener _appWindowListener;
        private ITextEditorListener _textEditorListener;
        private int? _scrollDuration;

        public HighlightsOverlayWindow(IOverlaidWindow window, IHighlightPositionCalculator highlightPositionCalculator,
            HighlightTagCache tagCache, MelmeFen.UserInteractions.IUserInteractions interactions)
            : base(window, highlightPositionCalculator, tagCache, interactions)
        {
        }
        
        /// <summary>
        /// Read once from the editor and cached, so a later change to Window.TextEditor is not
        /// seen.
        /// </summary>
        private EditorInfo EditorInfo
        {
            get { return _editorInfo ??= ((IAutomationTextEditor) Window.TextEditor).EditorInfo; }
        }

        /// <summary>
        /// Computed on first use by DetermineScrollDuration and reused for the window's lifetime.
        /// </summary>
        private int ScrollDuration
        {
            get
            {
                return _scrollDuration ??= DetermineScrollDuration();
            }
        }

        protected override void SubscribeToParentEvents()
        {
            IntPtr hwnd = Window.GetHwnd();
            _appWindowListener = WindowListener.Get(hwnd, false);
            _appWindowListener.PositionChanged += OnPositionChanged;

            _textEditorListener = ((IAutomationTextEditor) Window.TextEditor).Listener;
            _textEditorListener.PositionChanged += OnPositionChanged;
            _textEditorListener.Scroll += OnTextEditorScroll;
            _textEditorListener.MouseLeftButtonDown += HandleMouseLeftButtonDown;
            _textEditorListener.MouseLeftButtonUp += HandleMouseLeftButtonUp;

            // The right-button handler is attached only for Outlook, but unsubscribing always
            // detaches it.
            if (EditorInfo.App == EditorApp.Outlook)
            {
                _textEditorListener.MouseRightButtonDown += HandleMouseRightButtonDown;
            }
        }

        protected override void UnsubscribeToParentEvents()
        {
            if (_appWindowListener != null)
            {
                _appWindowListener.PositionChanged -= OnPositionChanged;
                // Only the window listener is disposed here. The editor listener is only detached,
                // since it was taken from the editor rather than created here.
                _appWindowListener.Dispose();
                _appWindowListener = null;
            }

            if (_textEditorListener != null)
            {
                _textEditorListener.PositionChanged -= OnPositionChanged;
                _textEditorListener.Scroll -= OnTextEditorScroll;
                _textEditorListener.MouseLeftButtonDown -= HandleMouseLeftButtonDown;
                _textEditorListener.MouseLeftButtonUp -= HandleMouseLeftButtonUp;
                _textEditorListener.MouseRightButtonDown -= HandleMouseRightButtonDown;
                _textEditorListener = null;
            }
        }

        protected override void SetOverlayPositionCore()
        {
            Window.SetOverlayPosition(Handle);
        }

        private void OnPositionChanged(object sender, PositionChangedEventArgs e)
        {
            HandlePositionChanged(e.IsIntermediate);
        }

        private void OnTextEditorScroll(object sender, ScrollEventArgs e)
        {
            HandlePositionChanged(e.IsIntermediate);
        }

        private void HandlePositionChanged(bool? isIntermediate)
        {
            // Must run on the text task runner's thread. VerifyAccess enforces this before any
            // overlay state is touched.
            Window.TextTaskRunner.VerifyAccess();

            // Only an explicit false counts as final. A null value takes the debounced path, the
            // same as true.
            if (isIntermediate == false)
            {
                SetOverlayPosition();
                Element.DebouncedScrollRedrawPending = false;
                // WORD_FOR_MAC editors pass false as the second redraw argument on this path.
                // Every other path passes true.
                Element.ForceRedraw(ActualHeight, EditorInfo.Type != EditorType.WORD_FOR_MAC);
                return;
            }

            // Raising the flag first lets the queued hide and the debounced redraw notice when a
            // final event or disposal has made them stale.
            Element.DebouncedScrollRedrawPending = true;
            TaskRunner.Instance.BeginInvoke(new Action(() =>
            {
                if (IsDisposed || !Element.DebouncedScrollRedrawPending)
                    return;

                Element.Visibility = System.Windows.Visibility.Hidden;
                Element.SetVisibleOnRedraw = true;
            }), false);

            // Each new intermediate event restarts the debounce, so a continuous scroll produces
            // one redraw after it stops.
            ScrollDebouncer.Debounce(ScrollDuration, _ => {
                if (!Element.DebouncedScrollRedrawPending)
                    return;

                Window.TextTaskRunner.BeginInvoke(new Action(() =>
                {
                    if (IsDisposed || !Element.DebouncedScrollRedrawPending)
                        return;

                    // The listener is refreshed before repositioning, and is skipped if
                    // unsubscribing already cleared it.
                    _textEditorListener?.Refresh();
                    SetOverlayPosition();
                    Element.DebouncedScrollRedrawPending = false;
                    Element.ForceRedraw(ActualHeight, true);
                }));
            }, null);
        }

        private int DetermineScrollDuration()
        {
            // App-specific delays are checked first. Other apps fall back on the editor type, so
            // an unlisted app with a Document editor gets 50, and one with any other type gets
            // 100.
            switch (EditorInfo.App)
            {
                case EditorApp.CHROME:
                case EditorApp.EDGE:
                case EditorApp.ONENOTE_2013_DESKTOP:
                    return 200;
                case EditorApp.WORD_FOR_MAC:
                case EditorApp.Outlook:
                case EditorApp.OneNote:
                    return 150;
                default:
                    switch (EditorInfo.Type)
                    {
                        case EditorType.Document:
                        case EditorType.URL:
                            return 50;
                        default:
                            return 100;
                    }
            }
        }
    }
}
