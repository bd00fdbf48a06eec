/*
 * Holds a fixed string at a movable start offset in a UIADocument, deriving its end from the
 * string's length and moving only the start when shifted.
 */
using System;

namespace UIAText
{
    internal class IgnoredRange : TrackedRange
    {
        readonly string _text;
        int _start;

        public IgnoredRange(string text, int start, UIADocument doc) : base(null, doc, "")
        {
            _text = text ?? throw new ArgumentNullException(nameof(text));
            _start = start;
        }

        public override int Start => _start;

        /// <summary>
        /// End is derived, so shifting moves both ends together: start 10 with a 3-character text
        /// gives End 13.
        /// </summary>
        public override int End => _start + _text.Length;

        public override bool ShouldTrack => Application.ShouldTrackHighlights;

        protected override string GetText()
        {
            return _text;
        }

        protected override bool TryShiftCore(int offset)
        {
            // Always reports success.
            _start += offset;
            return true;
        }

        protected override void DisposeCore()
        {
            base.DisposeCore();
        }
    }
}
