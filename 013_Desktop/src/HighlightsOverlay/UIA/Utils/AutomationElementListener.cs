/*
 * Tracks one UI Automation element by registering for changes to its bounding rectangle and
 * subscribing to RawInputManager's left-button down and up events. Each rectangle notification
 * becomes a Rectangle and is queued onto the AutomationThread. There, SetBoundingRectangle
 * compares it with the last known bounds and raises PositionChanged only when they differ. A click
 * on the element's own window is forwarded with its raw location. A click on another window under
 * the same root window is first shifted by the gap between that window's client area and the
 * editor bounds, which are read on the automation thread. Dispose removes both subscriptions once,
 * and the UIA callbacks check IsDisposed so late notifications are dropped.
 */
namespace MelmeFen.Utils
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using AutomationCommon;
    using CalnoVex;
    using UIAText;
    using UIAutomationClient;
    using Windows.Win32;

    class AutomationElementListener : IUIAutomationPropertyChangedEventHandler, IDisposable
    {
        #region Member fields

        /// <summary>
        /// UIA property id for the bounding rectangle, used both in the registration array and to
        /// filter incoming notifications.
        /// </summary>
        private const int BoundingRectanglePropertyId = 30001;

        private readonly nint _hwnd;
        /// <summary>
        /// Compared against the GA_ROOT ancestor of a clicked window to decide whether a click on a
        /// different window belongs to the same top-level window.
        /// </summary>
        private readonly nint _parentHwnd;

        /// <summary>
        /// Last bounds seen, seeded in the constructor and replaced only by SetBoundingRectangle.
        /// </summary>
        private Rectangle _lastBoundingRectangle;

        #endregion

        #region Constructors

        public AutomationElementListener(IUIAutomation6 uia, IUIAutomationElement element, nint elementHwnd, nint parentHwnd)
        {
            AutomationThread.Current.VerifyAccess();

            _hwnd = elementHwnd;
            _parentHwnd = parentHwnd;

            Element = element;
            UIA = uia;

            // Seeded before registering, so the first notification is compared with the element's
            // real bounds rather than an empty rectangle.
            _lastBoundingRectangle = ElementBounds;

            // TreeScope_Element limits notifications to this element itself, and the cache request
            // with element mode none asks for no cached element data.
            UIA.AddPropertyChangedEventHandler(
                Element,
                TreeScope.TreeScope_Element,
                UIA.CreateCacheRequestWithElementModeNone(),
                this,
                new[] { BoundingRectanglePropertyId });

            // These handlers are removed again in DisposeCore.
            RawInputManager.Current.MouseLeftButtonDown += this.OnMouseLeftButtonDown;
            RawInputManager.Current.MouseLeftButtonUp += this.OnMouseLeftButtonUp;
        }

        #endregion

        #region Properties

        public bool IsDisposed { get; private set; }

        protected IUIAutomation6 UIA { get; }

        protected IUIAutomationElement Element { get; }

        protected virtual Rectangle ElementBounds => Element.CurrentBoundingRectangle.ToRectangle();

        /// <summary>
        /// Defaults to the element bounds; HandleMouseClick uses it as the origin when converting
        /// points from other windows.
        /// </summary>
        protected virtual Rectangle EditorBounds => ElementBounds;

        #endregion

        #region Public events

        public event EventHandler<Point> MouseLeftButtonDown;

        public event EventHandler<Point> MouseLeftButtonUp;

        public event EventHandler<Point> MouseRightButtonDown;

        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        #endregion

        #region Public methods

        public void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }

            // The finally block marks the object disposed even if DisposeCore throws, so a second
            // Dispose returns at once instead of retrying.
            try
            {
                DisposeCore();
            }
            finally
            {
                this.IsDisposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Invoked when either the automation element position has changed, or an ancestor has retargeted to
        /// a new window (eg moved between monitors).
        /// </summary>
        protected virtual void HandlePropertyChangedEvent(IUIAutomationElement sender, int propertyId, object newValue)
        {
            if (propertyId == BoundingRectanglePropertyId)
            {
                HandleBoundingRectangleChanged(newValue);
            }
        }

        /// <summary>
        /// If the last bounds were (0,0,100,20) and (10,0,100,20) arrives, the new value is stored
        /// and OnPositionChanged gets both; an equal value does nothing; raiseChangedEvent false
        /// stores it silently.
        /// </summary>
        protected void SetBoundingRectangle(Rectangle boundingRectangle, bool raiseChangedEvent = true)
        {
            if (boundingRectangle != _lastBoundingRectangle)
            {
                Rectangle oldPosition = _lastBoundingRectangle;
                _lastBoundingRectangle = boundingRectangle;

                if (raiseChangedEvent)
                {
                    OnPositionChanged(oldPosition, boundingRectangle);
                }
            }
        }

        protected virtual void OnBoundingRectangleChanged(Rectangle newValue)
        {
            SetBoundingRectangle(newValue, true);
        }

        /// <summary>
        /// Invoked when the editor has moved, resized or been retargeted.
        /// </summary>
        protected virtual void OnPositionChanged(Rectangle oldPosition, Rectangle newPosition)
        {
            // The base version ignores both rectangles and raises the event with empty arguments.
            RaisePositionChanged(PositionChangedEventArgs.Empty);
        }

        protected void RaisePositionChanged(PositionChangedEventArgs e)
        {
            PositionChanged?.Invoke(this, e);
        }

        protected virtual void DisposeCore()
        {
            RawInputManager.Current.MouseLeftButtonDown -= this.OnMouseLeftButtonDown;
            RawInputManager.Current.MouseLeftButtonUp -= this.OnMouseLeftButtonUp;
            UIA.TryRemovePropertyChangedEventHandler(Element, this);
        }

        private void HandleBoundingRectangleChanged(object newValue)
        {
            if (IsDisposed)
            {
                return;
            }

            // UIA reports the rectangle as four doubles: left, top, width, height. The int casts
            // truncate, so 10.7 becomes 10.
            if (newValue is double[] arr && arr.Length == 4)
            {
                var boundingRectangle = new Rectangle((int)arr[0], (int)arr[1], (int)arr[2], (int)arr[3]);

                // We marshal the call back to the AutomationThread in case it needs to make additional
                // automation calls - we want to avoid nested COM calls on Excel and Word due to a risk of
                // RPC_E_SERVERCALL_RETRYLATER.
                AutomationThread.Current.BeginInvoke(() =>
                {
                    // Disposal may happen between queuing and running, so the flag is checked
                    // again here.
                    if (IsDisposed)
                    {
                        return;
                    }

                    OnBoundingRectangleChanged(boundingRectangle);
                });
            }
        }

        private void OnMouseLeftButtonDown(object sender, RawInputMouseEventArgs e)
        {
            // Events already marked handled by another subscriber are skipped.
            if (e.Handled)
            {
                return;
            }

            // The returned Task is not awaited; HandleMouseClick catches and logs its own
            // exceptions.
            HandleMouseClick(e, this.MouseLeftButtonDown);
        }

        private void OnMouseLeftButtonUp(object sender, RawInputMouseEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            HandleMouseClick(e, this.MouseLeftButtonUp);
        }

        /// <summary>
        /// Handles a mouse click on a window sharing the same "parent" HWND (one associated for example with
        /// an Excel worksheet).
        /// </summary>
        private async Task HandleMouseClick(RawInputMouseEventArgs e, EventHandler<Point> handler)
        {
            // With no subscribers there is nothing to compute.
            if (handler == null)
            {
                return;
            }

            try
            {
                if (e.Hwnd == _hwnd)
                {
                    handler.Invoke(this, e.Location);
                }

                // Are they both in the same Excel sheet?
                else if (PInvoke.GetAncestor((Windows.Win32.Foundation.HWND)(nint)e.Hwnd, Windows.Win32.UI.WindowsAndMessaging.GET_ANCESTOR_FLAGS.GA_ROOT) ==
                         _parentHwnd)
                {
                    // Get the editor and current mouse position in client coordinates
                    Rectangle editorBounds;

                    try
                    {
                        // EditorBounds is read on the automation thread; a disposed listener
                        // yields an empty rectangle instead.
                        editorBounds =
                            await AutomationThread.Current.InvokeAsync(() => IsDisposed ? default : EditorBounds);
                    }
                    catch (COMException ex) when (ComHelper.IsElementNotAvailableException(ex))
                    {
                        return;
                    }
                    catch (COMException ex) when (ComHelper.IsTimeoutException(ex) || ex.ErrorCode ==
                        (int)Windows.Win32.Foundation.HRESULT.RPC_E_SERVERCALL_RETRYLATER)
                    {
                        // Excel can throw a RPC_E_SERVERCALL_RETRYLATER COM exception.
                        return;
                    }

                    // The await may have let Dispose run, so the state is checked again before
                    // raising the event.
                    if (IsDisposed)
                    {
                        return;
                    }

                    // This only works when we're operating on the same monitor
                    var editorClientBounds = GetClientRectangle((Windows.Win32.Foundation.HWND)e.Hwnd);

                    var editorPt = e.Location;
                    // Example: client area at screen X 500, editor bounds at X 300, click at X 50:
                    // offset 200 gives X 250.
                    editorPt.Offset(
                        editorClientBounds.X - editorBounds.X,
                        editorClientBounds.Y - editorBounds.Y);

                    handler.Invoke(this, editorPt);
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
            }
        }

        /// <summary>
        /// GetClientRect gives client coordinates with a (0,0) top-left. MapWindowPoints with a
        /// null target converts both corners to screen coordinates, giving the client area's screen
        /// rectangle.
        /// </summary>
        private static Rectangle GetClientRectangle(Windows.Win32.Foundation.HWND hwnd)
        {
            Windows.Win32.Foundation.RECT rc = default;
            PInvoke.GetClientRect(hwnd, out rc);

            var pts = new Point[]
            {
                new(rc.left, rc.top),
                new(rc.right, rc.bottom)
            };
            PInvoke.MapWindowPoints(hwnd, default, pts);
            return Rectangle.FromLTRB(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
        }

        /// <summary>
        /// The explicit interface entry point drops notifications after disposal, then forwards to
        /// the overridable handler.
        /// </summary>
        void IUIAutomationPropertyChangedEventHandler.HandlePropertyChangedEvent(IUIAutomationElement sender,
            int propertyId, object newValue)
        {
            if (IsDisposed)
            {
                return;
            }

            HandlePropertyChangedEvent(sender, propertyId, newValue);
        }
    }
}
