/*
 * Represents a paragraph through a collapsed marker at its start. Each read re-expands the marker
 * to the application's paragraph unit, after the document has refreshed its tracked ranges. If the
 * expanded paragraph no longer starts at the marker, the range disposes itself. A shift moves the
 * marker and invalidates the range, so the next read rebuilds it.
 */
using MethodBoundaryAspect.Fody.Attributes;
using System;
using System.Runtime.CompilerServices;
using UIAutomationClient;

namespace UIAText
{
    internal class ParagraphRange : TrackedRange
    {
        /// <summary>
        /// Null when the start is not tracked; Start and start comparisons then fall back to the
        /// base range.
        /// </summary>
        private readonly IUIAutomationTextRange _paraStart;

        internal ParagraphRange(IUIAutomationTextRange range, UIADocument doc, string origin = "") : base(range, doc, origin)
        {
            if (ShouldTrackStart)
            {
                _paraStart = range.Clone();
                _paraStart.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
            }
        }

        [UIAOperation]
        public override int Start => GetStartCore();
        
        internal override IUIAutomationTextRange InnerObject => base.InnerObject;
        public override bool ShouldTrack => Application.ShouldTrackParagraphs;
        public override bool InvalidateOnTextChange => true;

        protected virtual bool ShouldTrackStart => ShouldTrack;

        public override UIARange GetParagraphRange(string origin = "") => this;

        protected override bool TryShiftCore(int offset)
        {
            // Moves the start marker by offset characters and invalidates the range, so the next
            // GetRange rebuilds the paragraph from the moved marker.
            _paraStart.Move(TextUnit.TextUnit_Character, offset);
            Invalidate();
            return true;
        }

        protected internal override void Invalidate()
        {
            if (ShouldTrack)
                base.Invalidate();
        }

        protected override IUIAutomationTextRange GetRange()
        {
            // Without tracking there is no marker to rebuild from.
            if (!ShouldTrack)
                throw new InvalidOperationException();

            Document.UpdateTrackedRanges();
            var para = _paraStart.Clone();
            para.ExpandToEnclosingUnit(Application.ParagraphUnit);
            // A mismatch means the marker no longer sits at a paragraph start, so the range
            // disposes itself and ThrowIfDisposed raises.
            if (para.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, _paraStart, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) != 0)
            {
                Dispose();
                ThrowIfDisposed();
            }

            return para;
        }

        protected override IUIAutomationTextRange GetRangeForStartComparison()
            => _paraStart ?? base.GetRangeForStartComparison();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private int GetStartCore()
        {
            if (_paraStart != null)
            {
                // The start is measured from the document content range, which is disposed after
                // the measurement.
                using (var docRange = Document.Content)
                    return _paraStart.GetStartRelativeTo(docRange.InnerObject, CanGetDistanceBetweenEndpoints);
            }
            return base.Start;
        }
    }
}
