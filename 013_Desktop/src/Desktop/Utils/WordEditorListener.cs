/*
 * Extends the base UI Automation editor listener for the Word2010 and Word2013 apps by watching
 * scroll bar values below the editor's parent element. For those apps the constructor finds the
 * parent in the control view and registers for range value changes on its descendants. The cache
 * request's tree filter is limited to scroll bars. Each notification raises a position-changed
 * event on the automation thread. DisposeCore detaches the managed handler before the base class
 * disposes.
 */
using AutomationCommon;
using MelmeFen.HighlightsOverlay;
using System;
using UIAutomationClient;
using UIAText;

namespace MelmeFen.Utils
{
    class WordEditorListener : UIATextEditorListener
    {
        private readonly IUIAutomationElement _parent;
        private readonly UIAEventListener _parentEventListener;

        public WordEditorListener(UIATextEditor textEditor, IntPtr parentHwnd)
            : base(textEditor, parentHwnd)
        {
            // IndexOf returns -1 when the app is not in the array, so every other app skips the
            // parent subscription.
            if (Array.IndexOf(new[] { EditorApp.Word2010, EditorApp.Word2013 }, textEditor.App) >= 0)
            {
                _parent = GetParent();
                // If the editor element has no parent in the control view, no listener is created.
                if (_parent != null)
                {
                    _parentEventListener = new UIAEventListener();
                    _parentEventListener.PropertyChanged += OnParentPropertyChanged;

                    var cacheRequest = UIA.CreateCacheRequestWithElementModeNone();
                    cacheRequest.TreeFilter = UIA.CreatePropertyCondition(UIA_PropertyIds.UIA_ControlTypePropertyId, UIA_ControlTypeIds.UIA_ScrollBarControlTypeId);
                    UIA.AddPropertyChangedEventHandler(_parent, TreeScope.TreeScope_Descendants,
                        cacheRequest, _parentEventListener,
                        new[] { UIA_PropertyIds.UIA_RangeValueValuePropertyId });
                }
            }

        }

        protected override void DisposeCore()
        {
            if (_parentEventListener != null)
            {
                _parentEventListener.PropertyChanged -= OnParentPropertyChanged;
            }

            base.DisposeCore();
        }

        /// <summary>
        /// The property id and the new value are not inspected, so every notification raises the
        /// same position change.
        /// </summary>
        private void OnParentPropertyChanged(IUIAutomationElement sender, int propertyId, object newValue)
        {
            if (IsDisposed)
                return;

            AutomationThread.Current.BeginInvoke(() =>
            {
                // Checked again because the listener can be disposed after queuing but before the
                // delegate runs.
                if (IsDisposed) return;
                RaisePositionChanged(PositionChangedEventArgs.Empty);
            });
        }

        private IUIAutomationElement GetParent()
        {
            // Uses the control view walker, so the parent returned is the nearest ancestor in that
            // view.
            return UIA.ControlViewWalker.GetParentElement(Element);
        }
    }
}
