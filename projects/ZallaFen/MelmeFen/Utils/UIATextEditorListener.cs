namespace MelmeFen.Utils
{
    using System;
    using System.Drawing;
    using AutomationCommon;
    using MelmeFen.HighlightsOverlay;
    using UIAutomationClient;
    using UIAText;
    using ZallaFen;

    /// <summary>
    /// Listens to a UIA editor: its bounding rectangle and clicks (<see cref="AutomationElementListener"/>), the scrolls of
    /// its scroll pattern (its vertical percent) and those its subclasses detect. <see cref="Get"/> picks the editor's own listener.
    /// </summary>
    class UIATextEditorListener : AutomationElementListener, ITextEditorListener
    {
        private double? _lastScrollPercent;

        public UIATextEditorListener(UIATextEditor textEditor, IntPtr parentHwnd)
            : base(textEditor.UIA, textEditor.BoundingElement, textEditor.Hwnd, parentHwnd)
        {
            TextEditor = textEditor;
            _lastScrollPercent = Element.GetCurrentPropertyValue(UIA_PropertyIds.UIA_ScrollVerticalScrollPercentPropertyId) as double?;
            UIA.AddPropertyChangedEventHandler(Element, TreeScope.TreeScope_Element, UIA.CreateCacheRequestWithElementModeNone(), this,
                new[] { UIA_PropertyIds.UIA_ScrollVerticalScrollPercentPropertyId });
        }

        public event EventHandler<ScrollEventArgs> Scroll;

        protected UIATextEditor TextEditor { get; }

        protected virtual bool ShouldMonitorBoundingRectangle => true;

        public static UIATextEditorListener Get(UIATextEditor textEditor, nint parentHwnd)
        {
            switch (textEditor)
            {
                case WordCommentEditor wordCommentEditor:
                    return new WordCommentEditorListener(wordCommentEditor, parentHwnd);
                case WordEditor:
                    return new WordEditorListener(textEditor, parentHwnd);
                case OneNoteTextEditor:
                    return new OneNoteTextEditorListener(textEditor, parentHwnd);
                case PowerPointTextControl:
                    return new PowerPointTextEditorListener(textEditor, parentHwnd);
                case ScrivenerDocumentEditor:
                    return new ScrivenerTextEditorListener(textEditor, parentHwnd);
                default:
                    return new UIATextEditorListener(textEditor, parentHwnd);
            }
        }

        public virtual void Refresh()
        {
            UpdateBoundingRectangle(true);
        }

        protected void UpdateBoundingRectangle(bool raiseChangedEvent)
        {
            SetBoundingRectangle(ElementBounds, raiseChangedEvent);
        }

        protected override void HandlePropertyChangedEvent(IUIAutomationElement sender, int propertyId, object newValue)
        {
            if (propertyId == UIA_PropertyIds.UIA_ScrollVerticalScrollPercentPropertyId && newValue is double value)
            {
                AutomationThread.Current.BeginInvoke(() =>
                {
                    if (!IsDisposed)
                        OnScrollPercentChanged(value, ref _lastScrollPercent);
                });
                return;
            }

            base.HandlePropertyChangedEvent(sender, propertyId, newValue);
        }

        protected override void OnBoundingRectangleChanged(Rectangle newValue)
        {
            if (ShouldMonitorBoundingRectangle)
            {
                base.OnBoundingRectangleChanged(newValue);
            }
        }

        /// <summary>Raises <see cref="Scroll"/> when a scroll bar's value differs from the last one seen.</summary>
        protected void OnScrollPercentChanged(double value, ref double? lastValue)
        {
            if (lastValue.HasValue && lastValue.Value != value)
            {
                Scroll?.Invoke(this, ScrollEventArgs.Empty);
            }

            lastValue = value;
        }
    }
}
