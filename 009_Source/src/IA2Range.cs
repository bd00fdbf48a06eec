/*
 * Defines an abstract text range whose two endpoints are each an accessible text object plus an
 * optional character offset, bound to an owning document. Most content, selection and navigation
 * members throw NotSupportedException here and are left for derived ranges to override. Endpoint
 * comparison orders the accessible objects through the document's comparer and compares offsets
 * only when both endpoints are in the same object. The explicit IRange members forward to the
 * public ones, casting incoming ranges to IA2Range.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using AutomationCommon;

#nullable enable


namespace IA2Text
{
    /// <summary>
    /// Represents a range of text within an IA2 document.
    /// </summary>
    /// <remarks>
    /// A range is a sequence of text demarcated by a pair of endpoints, each consisting of a character offset within a textual accessible object.
    /// </remarks>
    public abstract partial class IA2Range : IA2Object, IAutomationRange, IRange
    {
        /// <summary>
        /// Starts and ends the range in the same accessible object and leaves both offsets unset,
        /// so StartOffset and EndOffset throw until a setter supplies them.
        /// </summary>
        internal IA2Range(AccessibleText accessible, IA2Document document, bool suppressDispose = false)
            : base(suppressDispose)
        {
            this.StartObject = accessible  ?? throw new ArgumentNullException(nameof(accessible));
            this.EndObject = accessible ?? throw new ArgumentNullException(nameof(accessible));
            Document = document ?? throw new ArgumentNullException(nameof(document));
        }

        /// <summary>
        /// Stores the endpoints exactly as given, leaving it to the caller to keep the start at or
        /// before the end.
        /// </summary>
        internal IA2Range(AccessibleText startObj, int startOffset, AccessibleText endObj, int endOffset, IA2Document document, bool suppressDispose = false)
            : base(suppressDispose)
        {
            this.StartObject = startObj ?? throw new ArgumentNullException(nameof(startObj));
            this._startOffset = startOffset;
            this.EndObject = endObj ?? throw new ArgumentNullException(nameof(endObj));
            this._endOffset = endOffset;
            Document = document ?? throw new ArgumentNullException(nameof(document));
        }

        #region Properties

        /// <summary>
        /// Null means the offset was never set, and the StartOffset getter then throws
        /// NotSupportedException rather than returning a default.
        /// </summary>
        private int? _startOffset;

        private int? _endOffset;

        public IA2Document Document { get; }

        public AccessibleText StartObject { get; internal set; }

        public AccessibleText EndObject { get; internal set; }

        public virtual int StartOffset
        {
            get => _startOffset ?? throw new NotSupportedException();
            internal set => _startOffset = value;
        }

        public virtual int EndOffset
        {
            get => _endOffset ?? throw new NotSupportedException();
            internal set => _endOffset = value;
        }

        /// <summary>
        /// Returns the automation thread that is current at each access, not one captured at
        /// construction.
        /// </summary>
        public ITaskRunner TaskRunner => AutomationThread.Current;

        public override IA2Application Application => Document.Application;

        public virtual string Text => throw new NotSupportedException();

        public virtual bool IsReadOnly => throw new NotSupportedException();

        public virtual bool IsEmpty => throw new NotSupportedException();

        public virtual bool IsLive => false;

        [IA2Operation]
        public bool IsAlive
        {
            // Any exception from IsAliveCore is caught and reported as false, so callers can poll
            // liveness without their own try block.
            get
            {
                try
                {
                    return IsAliveCore();
                }
                catch
                {
                    return false;
                }
            }
        }

        public virtual bool IsSelected => throw new NotSupportedException();

        public virtual bool HasSelection => throw new NotSupportedException();

        public virtual bool CanSetText => false;

        #endregion

        #region Methods

        /// <summary>
        /// Casts the target to IA2Range, so another IRange implementation throws
        /// InvalidCastException. The result's sign follows Document.AccessibleComparer, or
        /// int.CompareTo when both endpoints are in equal objects.
        /// </summary>
        public int CompareEndpoints(RangeEndpoint srcEndPoint, IRange targetRange, RangeEndpoint targetEndPoint)
        {
            return CompareEndpointsCore(srcEndPoint, (IA2Range)targetRange, targetEndPoint);
        }

        public virtual IA2Paragraph GetParagraph()
        {
            throw new NotSupportedException();
        }

        public virtual IEnumerable<IA2Paragraph> GetParagraphs()
        {
            throw new NotSupportedException();
        }

        public virtual Rectangle[] GetBoundingRectangles() => throw new NotSupportedException();

        public virtual void Focus() => throw new NotSupportedException();

        public virtual bool HasCaret() => throw new NotSupportedException();

        public virtual bool SelectEnd() => throw new NotSupportedException();

        public virtual bool Select() => throw new NotSupportedException();

        public virtual bool IsEqual(IA2Range other) => throw new NotSupportedException();

        public virtual bool InRange(IA2Range other) => throw new NotSupportedException();

        public virtual void ScrollIntoView() => throw new NotSupportedException();

        public virtual void SetText(string value) => throw new NotSupportedException();

        public virtual IA2Range Clone() => throw new NotSupportedException();

        public virtual void ClampToParagraph() => throw new NotSupportedException();


        /// <summary>
        /// Reports that no containing sentence is available instead of throwing as most unsupported
        /// members do.
        /// </summary>
        public virtual bool TryGetContainingSentence(out IRange sentence)
        {
            sentence = null;
            return false;
        }

        #endregion

        /// <summary>
        /// Treats the range as alive while its start object reports a non-negative index in its
        /// parent. The end object is not consulted.
        /// </summary>
        protected virtual bool IsAliveCore()
        {
            var al = StartObject.IndexInParent >= 0;
            return al;
        }

        protected virtual int CompareEndpointsCore(RangeEndpoint srcEndPoint, IA2Range targetRange, RangeEndpoint targetEndPoint)
        {
            int result;

            // Objects are ordered first because an offset only has meaning inside its own object.
            var accComparison = Document.AccessibleComparer.Compare(
                (srcEndPoint == RangeEndpoint.Start) ? StartObject : EndObject,
                (targetEndPoint == RangeEndpoint.Start) ? targetRange.StartObject : targetRange.EndObject);
            if (accComparison != 0)
                result = accComparison;
            else
            {
                // Reached only when both endpoints are in equal objects. For example, offsets 3
                // and 7 give 3.CompareTo(7), which is negative, and an unset offset throws
                // NotSupportedException here.
                var srcOffset = (srcEndPoint == RangeEndpoint.Start) ? StartOffset : EndOffset;
                var targetOffset = (targetEndPoint == RangeEndpoint.Start) ? targetRange.StartOffset : targetRange.EndOffset;
                result = srcOffset.CompareTo(targetOffset);
            }

            return result;
        }

        #region IRange

        /// <summary>
        /// Explicit IRange members map Start and End onto StartOffset and EndOffset and pass
        /// equality and containment through casts to IA2Range.
        /// </summary>
        IApplication IRange.Application => this.Application;
        IDocument IRange.Document => this.Document;

        int IRange.Start => this.StartOffset;

        int IRange.End => this.EndOffset;

        /// <summary>
        /// Distances between endpoints are reported as unavailable, and MoveEnd below throws.
        /// </summary>
        bool IRange.CanGetDistanceBetweenEndpoints => false;

        bool IRange.IsEqual(IRange other)
        {
            return IsEqual((IA2Range)other);
        }

        bool IRange.InRange(IRange other)
        {
            return InRange((IA2Range)other);
        }

        int IRange.MoveEnd(int count) => throw new NotSupportedException();

        #endregion
    }
}
