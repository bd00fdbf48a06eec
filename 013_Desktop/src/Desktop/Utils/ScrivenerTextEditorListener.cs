/*
 * Extends the base UI Automation editor listener for Scrivener by also watching a scroll bar's
 * value. The constructor looks for a scroll bar that exposes the range value pattern and, if one
 * is found, registers for changes to its value property. Each notification is passed to the
 * automation thread, where the new value goes to the base class's scroll handling together with
 * the last value seen. DisposeCore detaches the managed handler before the base class disposes.
 */
using AutomationCommon;
using System;
using MelmeFen.HighlightsOverlay;
using UIAutomationClient;
using UIAText;

namespace MelmeFen.Utils
{
    class ScrivenerTextEditorListener : UIATextEditorListener
    {
        private readonly IUIAutomationElement _scrollBar;
        private readonly UIAEventListener _scrollBarEventListener;
        /// <summary>
        /// Holds the previous scroll bar value between notifications. It starts as null, meaning no
        /// value has been seen yet.
        /// </summary>
        private double? _lastScrollBarValue = null;

        public ScrivenerTextEditorListener(UIATextEditor textEditor, IntPtr parentHwnd)
            : base(textEditor, parentHwnd)
        {
            // When no scroll bar is found, no listener is created and scroll tracking stays off,
            // though the rest of the base listener still works.
            _scrollBar = FindScrollBar();
            if (_scrollBar != null)
            {
                _scrollBarEventListener = new UIAEventListener();
                _scrollBarEventListener.PropertyChanged += OnScrollBarPropertyChanged;

                UIA.AddPropertyChangedEventHandler(_scrollBar, TreeScope.TreeScope_Element,
                    UIA.CreateCacheRequestWithElementModeNone(), _scrollBarEventListener,
                    new[] { UIA_PropertyIds.UIA_RangeValueValuePropertyId });
            }
        }

        /// <summary>
        /// Bounding rectangle monitoring follows what the editor's application reports it supports.
        /// </summary>
        protected override bool ShouldMonitorBoundingRectangle => TextEditor.Application.SupportsBoundingRectangles;

        protected override void DisposeCore()
        {
            if (_scrollBarEventListener != null)
            {
                _scrollBarEventListener.PropertyChanged -= OnScrollBarPropertyChanged;
            }

            base.DisposeCore();
        }

        private IUIAutomationElement FindScrollBar()
        {
            // The walker only visits elements that are scroll bars and also offer the range value
            // pattern.
            var walker = UIA.CreateTreeWalker(UIA.CreateAndConditionFromArray(new []
            {
                UIA.CreatePropertyCondition(UIA_PropertyIds.UIA_ControlTypePropertyId, UIA_ControlTypeIds.UIA_ScrollBarControlTypeId),
                UIA.CreatePropertyCondition(UIA_PropertyIds.UIA_IsRangeValuePatternAvailablePropertyId, true)
            }));

            // Checks the first matching child of the editor element first, then falls back to the
            // first matching sibling. It returns null if neither exists.
            return walker.GetFirstChildElement(Element) ?? walker.GetNextSiblingElement(Element);
        }

        private void OnScrollBarPropertyChanged(IUIAutomationElement sender, int propertyId, object newValue)
        {
            if (IsDisposed)
                return;

            if (propertyId == UIA_PropertyIds.UIA_RangeValueValuePropertyId && newValue is double)
            {
                double value = (double)newValue;
                // The check is repeated inside the queued delegate because the listener may be
                // disposed between queuing and running.
                AutomationThread.Current.BeginInvoke(() =>
                {
                    if (IsDisposed) return;
                    // The last value is passed by ref, so the base method can compare against it
                    // and store the new one.
                    OnScrollPercentChanged(value, ref _lastScrollBarValue);
                });
            }
        }
    }
}
