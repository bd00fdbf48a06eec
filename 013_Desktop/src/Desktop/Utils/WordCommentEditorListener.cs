/*
 * Extends the base UI Automation editor listener for Word comment editing by watching the bounding
 * rectangle of the editor's Sidetrack element. The constructor registers for that property across
 * the Sidetrack's whole subtree. Only changes raised by the Sidetrack element itself lead to a
 * position-changed event, and that event is raised on the automation thread. DisposeCore detaches
 * the managed handler before the base class disposes.
 */
using AutomationCommon;
using MelmeFen.HighlightsOverlay;
using System;
using UIAutomationClient;
using UIAText;

namespace MelmeFen.Utils
{
    class WordCommentEditorListener : UIATextEditorListener
    {
        private readonly UIAEventListener _sidetrackEventListener;

        public WordCommentEditorListener(WordCommentEditor textEditor, IntPtr parentHwnd) 
            : base(textEditor, parentHwnd)
        {
            var sidetrack = textEditor.Sidetrack;
            // Without a Sidetrack element no listener is created, so position changes from this
            // source are never raised.
            if (sidetrack != null)
            {
                _sidetrackEventListener = new UIAEventListener();
                _sidetrackEventListener.PropertyChanged += OnSidetrackPropertyChanged;
                
                UIA.AddPropertyChangedEventHandler(sidetrack, TreeScope.TreeScope_Subtree,
                    UIA.CreateCacheRequestWithElementModeNone(), _sidetrackEventListener,
                    new[] { UIA_PropertyIds.UIA_BoundingRectanglePropertyId });                
            }
        }

        /// <summary>
        /// Hides the base property with a typed cast so that Sidetrack can be reached. This holds
        /// because the constructor only accepts a WordCommentEditor.
        /// </summary>
        private WordCommentEditor TextEditor => (WordCommentEditor)base.TextEditor;

        protected override void DisposeCore()
        {
            if (_sidetrackEventListener != null)
            {
                _sidetrackEventListener.PropertyChanged -= OnSidetrackPropertyChanged;
            }

            base.DisposeCore();
        }

        private void OnSidetrackPropertyChanged(IUIAutomationElement sender, int propertyId, object newValue)
        {
            if (IsDisposed)
                return;

            // The subtree registration also reports changes from descendants, so the sender is
            // compared with the Sidetrack itself. CompareElements returns a nonzero int when the
            // two elements match, and Convert.ToBoolean turns that into true.
            if (propertyId == UIA_PropertyIds.UIA_BoundingRectanglePropertyId
                && Convert.ToBoolean(UIA.CompareElements(sender, TextEditor.Sidetrack)))
            {
                AutomationThread.Current.BeginInvoke(() =>
                {
                    // Checked again because disposal can happen before the queued delegate runs.
                    if (IsDisposed) return;
                    RaisePositionChanged(PositionChangedEventArgs.Empty);
                });
            }
        }

    }
}
