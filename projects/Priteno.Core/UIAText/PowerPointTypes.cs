using System.Collections.Generic;
using UIAText.Utils;
using UIAutomationClient;

namespace UIAText
{
    /// <summary>
    /// A paragraph of a PowerPoint text frame: its offsets in the document and its text (without generated bullets).
    /// </summary>
    internal sealed record PowerPointParagraphInfo(int Start, int End, string Text);

    /// <summary>
    /// The text of a PowerPoint text frame, split into paragraphs each time it changes.
    /// </summary>
    internal class PowerPointVirtualDocument : VirtualDocument
    {
        private IReadOnlyList<PowerPointParagraphInfo> _paragraphs = new PowerPointParagraphInfo[0];

        public PowerPointVirtualDocument(DocumentRange documentRange) : base(documentRange)
        {
        }

        public IReadOnlyList<PowerPointParagraphInfo> Paragraphs => _paragraphs;

        protected override void OnTextChanged()
        {
            var paragraphs = new List<PowerPointParagraphInfo>();
            var start = 0;
            foreach (var text in PowerPointHelper.DocumentToParagraphs(Text ?? string.Empty))
            {
                paragraphs.Add(new PowerPointParagraphInfo(start, start + text.Length, text));
                start += text.Length;
            }

            _paragraphs = paragraphs;
        }
    }

    /// <summary>
    /// A PowerPoint paragraph. It is made from the virtual document's offsets, which leave out generated bullets, so it is
    /// not expanded again to the paragraph unit; text changes only mark it for <see cref="FixEnd"/>.
    /// </summary>
    internal class PowerPointParagraphRange : ParagraphRange
    {
        internal PowerPointParagraphRange(IUIAutomationTextRange range, PowerPointParagraphInfo info, UIADocument doc, string origin = "")
            : base(range, doc, origin)
        {
            Info = info;
        }

        internal PowerPointParagraphInfo Info { get; }

        protected override bool ShouldTrackStart => false;

        internal void FixEnd()
        {
            var para = InnerObject.Clone();
            para.Collapse();
            para.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
            InnerObject.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, para, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End);
            NeedsRefresh = false;
        }

        protected internal override void Invalidate()
        {
            NeedsRefresh = true;
        }

        protected override IUIAutomationTextRange GetRange() => null;

        protected override bool TryShiftCore(int offset)
        {
            if (offset > 0)
            {
                MoveEndInternal(offset);
                MoveStartInternal(offset);
            }
            else
            {
                MoveStartInternal(offset);
                MoveEndInternal(offset);
            }

            return true;
        }

        internal override HighlightRange CreateHighlightRange(IUIAutomationTextRange range, int tagStart, int tagEnd, string tagText, int paraStartOffset, bool isVolatile = false)
            => new PowerPointHighlightRange(range, Document, tagText, paraStartOffset, isVolatile);
    }

    /// <summary>
    /// A highlight in PowerPoint, whose end the editor moves along with typing at it: <see cref="FixEnd"/> restores its length.
    /// </summary>
    internal class PowerPointHighlightRange : HighlightRange
    {
        internal PowerPointHighlightRange(IUIAutomationTextRange range, UIADocument doc, string originalText, int paraStartOffset, bool isVolatile = false)
            : base(range, doc, originalText, paraStartOffset, isVolatile)
        {
        }

        internal void FixEnd()
        {
            InnerObject.Collapse();
            MoveEndInternal(OriginalLength);
        }
    }

    /// <summary>
    /// The window of a PowerPoint text frame. The frame does not report keyboard focus, so it is active while its
    /// application's window is in the foreground and the focus tracker last saw the frame focused.
    /// </summary>
    internal class PowerPointWindow : UIAWindow
    {
        internal PowerPointWindow(IUIAutomationElement editor, PowerPointApplication application) : base(editor, application)
        {
            _application = application;
        }

        private readonly PowerPointApplication _application;

        protected override bool GetActive()
        {
            var focused = _application.FocusTracker?.CachedFocusedElement;
            return IsHwndInForeground != false && focused != null && RuntimeIdComparer.Default.Equals(focused.RuntimeId, Application.EditorRuntimeId);
        }
    }
}
