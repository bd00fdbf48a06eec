using MethodBoundaryAspect.Fody.Attributes;
using UIAutomationClient;

namespace UIAText
{
    /// <summary>
    /// A range that its document keeps in place as the text changes: the document shifts it by the offset that a diff of
    /// the old and new text gives (<see cref="TryShift"/>), or refreshes it where shifting can't follow the change.
    /// </summary>
    internal abstract class TrackedRange : UIARange
    {
        protected TrackedRange(IUIAutomationTextRange range, UIADocument doc, string origin = "") : base(range, doc, origin)
        {
            doc.StartTracking(this);
        }

        /// <summary>
        /// Gets whether the document tracks ranges of this kind in this editor.
        /// </summary>
        public abstract bool ShouldTrack { get; }

        /// <summary>
        /// Gets whether the range is to be read again from the editor after each text change.
        /// </summary>
        public virtual bool InvalidateOnTextChange => false;

        /// <summary>
        /// Gets or sets whether the range is known to be out of date and wants <see cref="TryRefresh"/>.
        /// </summary>
        public bool NeedsRefresh { get; protected set; }

        [UIAOperation]
        public bool TryShift(int offset) => TryShiftCore(offset);

        /// <summary>
        /// Reads the range again after a change that shifting could not follow; false when it holds no text any more,
        /// so that the document drops it.
        /// </summary>
        [UIAOperation]
        public bool TryRefresh()
        {
            NeedsRefresh = false;
            return !IsEmpty;
        }

        protected abstract bool TryShiftCore(int offset);

        protected override void DisposeCore()
        {
            Document.StopTracking(this);
            base.DisposeCore();
        }
    }
}
