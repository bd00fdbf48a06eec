/*
 * Tracks a UIA text editor element and also listens for changes to its keyboard focus. When the
 * element gains focus, it queues work on the automation thread to recompute the bounding rectangle
 * and, for OneNote, to invalidate the document text.
 */
using System;
using System.Drawing;
using AutomationCommon;
using MelmeFen.HighlightsOverlay;
using UIAutomationClient;
using UIAText;

namespace MelmeFen.Utils
{
    internal class OneNoteTextEditorListener : UIATextEditorListener
    {
        public OneNoteTextEditorListener(UIATextEditor textEditor, IntPtr parentHwnd) : base(textEditor, parentHwnd)
        {
            // Subscribes only to keyboard-focus changes on the element itself, with this listener
            // as the handler.
            UIA.AddPropertyChangedEventHandler(base.Element, TreeScope.TreeScope_Element, NativeUIAExtensions.CreateCacheRequestWithElementModeNone(UIA), this, new[] { UIAPropIDs.kHasKeyboardFocusProp });
        }

        protected override void HandlePropertyChangedEvent(IUIAutomationElement sender, int propertyId, object newValue)
        {
            // Focus changes stop here and never reach the base handler.
            if (propertyId == UIAPropIDs.kHasKeyboardFocusProp)
            {
                OnHasKeyboardFocusChanged(newValue);
                return;
            }

            base.HandlePropertyChangedEvent(sender, propertyId, newValue);
        }

        protected override void OnBoundingRectangleChanged(Rectangle newValue)
        {
            UpdateBoundingRectangle(true);
        }

        private void OnHasKeyboardFocusChanged(object value)
        {
            // Only gaining focus acts; losing focus or a non-bool value is ignored.
            if (value is bool hasFocus && hasFocus)
            {
                AutomationThread.Current.BeginInvoke(() =>
                {
                    UpdateBoundingRectangle(true);

                    if (TextEditor.App == EditorApp.OneNote)
                    {
                        TextEditor.Application.Document.InvalidateText();
                    }
                });
            }
        }
    }
}
