using System;
using UIAutomationClient;

namespace UIAText
{
    // Variables are conforming to code standards
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CS0693

    // HACK: Word specific logic. In general scenarios, the range can be modified in ways,
    // where the only way to detect would be to iterate through characters. This is not performant.
    // But in Word's case, if the range has be modified, then Move(-1); will fail on the overall range.
    // This is a way to quickly detect if range has been modified. It is mostly accurate, but not exact.
    internal class WordParagraphRange : ParagraphRange
    {
        internal WordParagraphRange(IUIAutomationTextRange range, UIADocument doc, string origin = "")
            : base(range, doc, origin)
        {
        }

        public void Refresh()
        {
            if (this.NeedsRefresh)
            {
                var text = this.Text.TrimEnd();
                if (text.Contains("\r"))
                {
                    // This range is a edited modified paragraph
                    InnerObject.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End);
                    InnerObject.Move(TextUnit.TextUnit_Character, -1);
                    InnerObject.ExpandToEnclosingUnit(Application.ParagraphUnit);
                }

                this.NeedsRefresh = false;
            }
        }

        protected override bool ShouldTrackStart => false;

        #region Overrides

        internal protected override void Invalidate()
        {
            NeedsRefresh = true;
        }
        #endregion
    }
#pragma warning restore CS0693
#pragma warning restore IDE1006 // Naming Styles
}
