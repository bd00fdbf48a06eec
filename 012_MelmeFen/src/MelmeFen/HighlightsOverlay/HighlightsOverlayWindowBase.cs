/*
 * Provides a borderless, transparent, click-through window that sits over an IOverlaidWindow and
 * hosts one HighlightOverlayElement inside a Grid. The constructor builds the element and window
 * style, then creates the native handle before the window is shown. Subscribing to the parent's
 * events and positioning the overlay are queued on the overlaid window's TextTaskRunner, and so
 * are left-button handling and debounced redraws. Subclasses supply the parent-event subscription
 * and the positioning logic through abstract hooks. Dispose sets IsDisposed, and every queued
 * callback checks that flag before touching the element.
 */
using System;
using MelmeFen.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using MelmeFen.Office;
using MelmeFen.UserInteractions;
using System.Windows.Interop;

namespace MelmeFen.HighlightsOverlay
{
    internal abstract class HighlightsOverlayWindowBase : Window, IDisposable, IHighlightWindow
    {
        private readonly IOverlaidWindow _window;
        private readonly IHighlightPositionCalculator _highlightPositionCalculator;
        /// <summary>
        /// Captured once in the constructor from EnsureHandle, so it is valid before the window is
        /// ever shown.
        /// </summary>
        private readonly IntPtr _hwnd;
        private HighlightOverlayElement _element;
        private readonly Debouncer _scrollDebouncer;
        /// <summary>
        /// Only ForceRedrawDebounced uses this debouncer; subclasses reach the scroll debouncer
        /// through ScrollDebouncer.
        /// </summary>
        private readonly Debouncer _redrawDebouncer;

        public event DependencyPropertyChangedEventHandler ContentIsVisibleChanged;
        internal event EventHandler MouseLeftButtonDownInEditor;
        internal event System.ComponentModel.HandledEventHandler MouseLeftButtonUpInEditor;

        protected abstract void SubscribeToParentEvents();
        protected abstract void UnsubscribeToParentEvents();
        protected abstract void SetOverlayPositionCore();

        protected HighlightsOverlayWindowBase(IOverlaidWindow window, IHighlightPositionCalculator highlightPositionCalculator, HighlightTagCache tagCache, IUserInteractions interactions)
        {
            _window = window;
            _highlightPositionCalculator = highlightPositionCalculator;
            Interactions = interactions;

            CreateHighlightOverlay(tagCache, interactions);
            SetStyle();

            Loaded += OnLoaded;

            _scrollDebouncer = new Debouncer();
            _redrawDebouncer = new Debouncer();

            var wih = new WindowInteropHelper(this);
            wih.EnsureHandle();
            _hwnd = wih.Handle;

            _window.HavePointersChanged();

            // Subscription is deferred to the text task runner; the IsDisposed check stops a
            // window disposed before this action runs from subscribing.
            _window.TextTaskRunner.BeginInvoke(new Action(() =>
            {
                if (IsDisposed)
                    return;

                SubscribeToParentEvents();
            }));
        }

        public bool ContentIsVisible => _element.IsVisible;

        public bool IsDisposed { get; private set; }

        protected IOverlaidWindow Window => _window;
        protected IUserInteractions Interactions { get; }
        protected HighlightOverlayElement Element => _element;
        protected Debouncer ScrollDebouncer => _scrollDebouncer;
        protected internal IntPtr Handle => _hwnd;

        internal bool ShowTags
        {
            get => _element.ShowTags;
            set => _element.ShowTags = value;
        }

        /// <summary>
        /// Redraws are skipped after disposal, and in the Windows-app configuration also while the
        /// window is hidden.
        /// </summary>
        private bool SuppressRedraw => IsDisposed || (PritenoConfig.IsWindowsApp && !IsVisible);


        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new WindowAutomationPeerEx(this, "Highlights Overlay");
        }

        protected void HandleMouseLeftButtonDown(object sender, System.Drawing.Point e)
        {
            if (IsDisposed)
                return;

            // IsDisposed is checked twice: once to avoid queueing at all, and again because
            // disposal may happen between queueing and execution.
            _window.TextTaskRunner.BeginInvoke(new Action(() =>
            {
                if (IsDisposed)
                    return;

                _element.HandleMouseLeftButtonDown(e);
            }));
        }

        protected void HandleMouseLeftButtonUp(object sender, System.Drawing.Point e)
        {
            if (IsDisposed)
                return;

            _window.TextTaskRunner.BeginInvoke(new Action(() =>
            {
                if (IsDisposed)
                    return;

                _element.HandleMouseLeftButtonUp(e);
            }));
        }

        protected void HandleMouseRightButtonDown(object sender, System.Drawing.Point e)
        {
            if (IsDisposed)
                return;

            // Unlike the left-button handlers, this one runs on the window's own Dispatcher rather
            // than the text task runner.
            Dispatcher.BeginInvokeIfRequired(() =>
            {
                if (IsDisposed)
                    return;

                _element.HandleMouseRightButtonDown(e);
            });
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Positioning waits until the window has loaded, then runs on the text task runner
            // like the other parent-facing work.
            _window.TextTaskRunner.BeginInvoke(new Action(SetOverlayPosition));
        }

        protected void SetOverlayPosition()
        {
            if (IsDisposed)
                return;

            SetOverlayPositionCore();
        }
        /// <summary>
        /// No-op hook that both redraw paths call just before drawing, so subclasses can re-target
        /// the text area first.
        /// </summary>
        protected virtual void EnsureUsingCorrectTextArea()
        {
        }

        private void SetStyle()
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.Manual;
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            // Together with the non-focusable, disabled and hit-test-invisible settings below,
            // showing the overlay does not take focus or input from the window beneath.
            ShowActivated = false;
            Focusable = false;
            IsEnabled = false;
            FocusManager.SetIsFocusScope(this, false);
            IsHitTestVisible = false; // don't block clicks
            ResizeMode = ResizeMode.NoResize;
            Background = System.Windows.Media.Brushes.Transparent;
        }

        private void CreateHighlightOverlay(HighlightTagCache tagCache, IUserInteractions interactions)
        {
            var grid = new Grid();
            Content = grid;
            _element = new HighlightOverlayElement(_window, this, tagCache, _highlightPositionCalculator, interactions);

            _element.MouseLeftButtonDownInEditor += OnMouseLeftButtonDownInEditor;
            _element.MouseLeftButtonUpInEditor += OnMouseLeftButtonUpInEditor;
            _element.IsVisibleChanged += OnElementIsVisibleChanged;

            grid.Children.Add(_element);
        }

        /// <summary>
        /// Office builds make the overlaid window the owner of this window, so it stays tied to
        /// that window's z-order; other builds fall back to Topmost.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            var wih = new WindowInteropHelper(this);
            IntPtr h = wih.Handle;

            if (PritenoConfig.IsOffice)
            {
                wih.Owner = _window.GetHwnd();
            }
            else
            {
                Topmost = true;
            }

            WindowsApi.SetWindowExTransparent(h);
        }

        public void ForceRedraw()
        {
            if (SuppressRedraw)
                return;

            EnsureUsingCorrectTextArea();
            try
            {
                // The element is drawn against the window's current ActualHeight; any exception is
                // swallowed so a failed redraw does not propagate to the caller.
                _element.ForceRedraw(ActualHeight, false);
            }
            catch (Exception)
            {
            }
        }

        public void ForceRedrawDebounced()
        {
            // Requests go through the redraw debouncer with an interval of 100; the redraw itself
            // then runs on the text task runner and rechecks SuppressRedraw, since disposal or
            // visibility may have changed in the meantime.
            _redrawDebouncer.Debounce(100, x =>
            {
                _window.TextTaskRunner.BeginInvoke(new Action(() =>
                {
                    if (SuppressRedraw)
                        return;

                    EnsureUsingCorrectTextArea();
                    try
                    {
                        _element.ForceRedraw(ActualHeight, false);
                    }
                    catch
                    {
                    }
                }));
            }, null);
        }

        public void Dispose()
        {
            // A repeated Dispose returns immediately. The finally block sets IsDisposed even if
            // disposing a debouncer or the element throws.
            if (IsDisposed)
                return;

            try
            {
                _scrollDebouncer.Dispose();
                _redrawDebouncer.Dispose();
                _element.Dispose();

                // Unsubscription is queued rather than run directly, so it happens on the text
                // task runner after IsDisposed is already true; unlike the other queued actions,
                // it does not check that flag.
                _window.TextTaskRunner.BeginInvoke(new Action(UnsubscribeToParentEvents));
            }
            finally
            {
                IsDisposed = true;
            }
        }

        public void MarkStrong(IOfficeRange range)
        {
            // Forwards straight to the element on the calling thread, without the IsDisposed check
            // used elsewhere.
            _element.MarkStrong(range);
        }

        private void OnMouseLeftButtonDownInEditor(object sender, EventArgs e)
        {
            // Re-raised with the window as sender, so subscribers see the overlay window instead
            // of the inner element.
            MouseLeftButtonDownInEditor?.Invoke(this, e);
        }

        private void OnMouseLeftButtonUpInEditor(object sender, System.ComponentModel.HandledEventArgs e)
        {
            MouseLeftButtonUpInEditor?.Invoke(this, e);
        }

        private void OnElementIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ContentIsVisibleChanged?.Invoke(this, e);
        }
    }
}
