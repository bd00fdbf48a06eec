using UIAutomationClient;

namespace UIAText
{
    /// <summary>
    /// The user's selection, tracked so that its two endpoints follow the text changes separately.
    /// </summary>
    internal class SelectionRange : TrackedRange
    {
        internal SelectionRange(IUIAutomationTextRange range, UIADocument doc) : base(range, doc)
        {
        }

        public override bool ShouldTrack => Application.ShouldTrackRanges;

        internal void Shift(int startOffset, int endOffset)
        {
            // Move the leading endpoint first, so that the start never passes the end.
            if (endOffset > 0)
            {
                MoveEndInternal(endOffset);
                MoveStartInternal(startOffset);
            }
            else
            {
                MoveStartInternal(startOffset);
                MoveEndInternal(endOffset);
            }
        }

        protected override bool TryShiftCore(int offset)
        {
            Shift(offset, offset);
            return true;
        }
    }
}
