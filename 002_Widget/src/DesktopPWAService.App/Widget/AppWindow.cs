/*
 * Tracks one top-level window through UI Automation and reports when it closes, moves or resizes,
 * and which attached editor inside it is active. The constructor must run on the automation
 * thread. It registers this object for the window-closed event and bounding-rectangle changes on
 * that element only, and subscribes to the editor manager. UIA callbacks are forwarded to the
 * automation thread, where a close disposes the object and raises Disposed, and a bounds change
 * raises BoundsChanged. The active editor is recomputed on the TaskRunner thread whenever the
 * manager reports a change.
 */
using AutomationCommon;
using ZallaFen.Settings;
using MelmeFen.Utils;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Drawing;
using UIAutomationClient;
using UIAText;
using MelmeFen;
using BrideDor;

namespace ZallaFen.Widget
{
    public class AppWindow : IDisposable, IUIAutomationEventHandler, IUIAutomationPropertyChangedEventHandler
    {
        /// <summary>
        /// UI Automation identifiers for the window-closed event and the bounding-rectangle
        /// property, as named.
        /// </summary>
        private const int WindowClosedEventId = 20017;
        private const int BoundingRectanglePropertyId = 30001;

        private readonly IUIAutomation6 _uia;
        private readonly IUIAutomationElement _uiaElement;
        private readonly AttachedEditorManager _editorManager;
        private bool _isActive;
        private AttachedEditorBase _activeEditor;

        public event EventHandler IsActiveChanged;
        public event EventHandler BoundsChanged;
        public event EventHandler ActiveEditorChanged;
        public event EventHandler Disposed;

        public AppWindow(WindowInfo windowInfo, AttachedEditorManager editorManager)
        {
            // UIA registration happens on the automation thread, which is also where the handlers
            // later post their work.
            AutomationThread.Current.VerifyAccess();

            WindowInfo = windowInfo ?? throw new ArgumentNullException(nameof(windowInfo));
            _editorManager = editorManager ?? throw new ArgumentNullException(nameof(editorManager));

            _uia = UIAText.UIAHelper.CreateAutomation();
            _uiaElement = _uia.ElementFromHandle(WindowInfo.Hwnd);

            _uia.AddAutomationEventHandler(
                WindowClosedEventId,
                _uiaElement, TreeScope.TreeScope_Element, _uia.CreateCacheRequestWithElementModeNone(),
                this);
            _uia.AddPropertyChangedEventHandler(
                _uiaElement, TreeScope.TreeScope_Element, _uia.CreateCacheRequestWithElementModeNone(), this,
                new[] { BoundingRectanglePropertyId });

            _editorManager.ActiveEditorChanged += OnActiveEditorChanged;

            // The first editor check is queued at Send priority on TaskRunner's dispatcher,
            // because UpdateActiveEditor verifies access to that thread while the constructor runs
            // on the automation thread.
            TaskRunner.Instance.Dispatcher.BeginInvoke(new Action(UpdateActiveEditor), System.Windows.Threading.DispatcherPriority.Send);
        }

        public void Dispose()
        {
            // Repeat calls return early, so Disposed fires only once, even if several paths
            // dispose the object.
            if (IsDisposed)
            {
                return;
            }

            IsDisposed = true;

            try
            {
                _editorManager.ActiveEditorChanged -= OnActiveEditorChanged;
                _uia.Dispose();
            }
            finally
            {
                // Raised in finally, so listeners such as the overlay are told even if
                // unsubscribing or releasing the automation object throws.
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        public WindowInfo WindowInfo { get; }
        public IntPtr Hwnd => WindowInfo.Hwnd;

        public Rectangle Bounds 
        {
            get
            {
                // Returns Rectangle.Empty when the visible rectangle cannot be read.
                if (WindowsApi.GetVisibleWindowRect(new(Hwnd), out var rect))
                {
                    return rect;
                }

                return Rectangle.Empty;
            }
        }

        public bool IsActive
        {
            get => _isActive;
            // Set from elsewhere in the assembly; the event fires only when the value actually
            // changes.
            internal set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    IsActiveChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsDisposed { get; private set; }

        public AttachedEditorBase ActiveEditor
        {
            get => _activeEditor;
            private set
            {
                // Reference comparison, so assigning the same editor again raises no event.
                if (!ReferenceEquals(_activeEditor, value))
                {
                    _activeEditor = value;
                    ActiveEditorChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        void IUIAutomationEventHandler.HandleAutomationEvent(
            IUIAutomationElement sender, int eventId)
        {
            // The work is posted to the automation thread instead of running inside the UIA
            // callback.
            if (eventId == WindowClosedEventId)
            {
                AutomationThread.Current.BeginInvoke(() => OnWindowClosed());
            }
        }

        void IUIAutomationPropertyChangedEventHandler.HandlePropertyChangedEvent(
            IUIAutomationElement sender, int propertyId, object newValue)
        {
            if (propertyId == BoundingRectanglePropertyId)
            {
                AutomationThread.Current.BeginInvoke(() => OnBoundingRectangleChanged());
            }
        }

        private void OnBoundingRectangleChanged()
        {
            BoundsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnWindowClosed()
        {
            Dispose();
        }

        private void OnActiveEditorChanged(object sender, System.EventArgs e)
        {
            UpdateActiveEditor();
        }

        private void UpdateActiveEditor()
        {
            TaskRunner.Instance.VerifyAccess();

            // No editor clears ActiveEditor; an editor hosted by this window, or one whose
            // placement cannot be decided, is kept; an editor from another process is cleared.
            var editor = _editorManager.CachedActiveEditor;
            if (editor != null)
            {
                var isEditorInWindow = IsEditorInWindow(editor, WindowInfo);

                // A null result counts as a match; for example, an editor of the same process
                // whose parent is another window of that process is still taken as this window's.
                if (isEditorInWindow != false)
                {
                    ActiveEditor = editor;
                    return;
                }
            }

            ActiveEditor = null;
        }

        /// <summary>
        /// Returns a nullable bool: true when the editor's parent handle is this window, false when
        /// the processes differ, and null otherwise.
        /// </summary>
        private static bool? IsEditorInWindow(IAttachedEditor editor, WindowInfo window)
        {
            // The editor is hosted by the window
            if (editor.ParentHwnd == window.Hwnd)
            {
                return true;
            }

            // The Editor is a completely different app
            if (editor.EditorInfo.Process.Id != window.Process.Id)
            {
                return false;
            }

            // Same process but not the parent window: it cannot be told whether the editor belongs to this window
            return null;
        }
    }
}
