/*
 * Provides the base for ranges over an accessible text object. Most members either throw
 * NotSupportedException or return false until a subclass overrides them. Application and IsAlive
 * are the exceptions: they are answered here through the document and the accessible. The IRange
 * interface is implemented explicitly and forwards to these virtual members, casting its arguments
 * to IA2Range.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

using ManagedIAccessible2;
using PRITENOTextObjectModel;

namespace IA2Text
{
	public abstract class IA2Range : IA2Object, IRange
	{
		/// <summary>
		/// The accessible is required, but the document is not checked, even though Application
		/// dereferences it.
		/// </summary>
		internal IA2Range(AccessibleText accessible, IA2Document document, bool suppressDispose = false) : base(suppressDispose)
		{
			Accessible = accessible ?? throw new ArgumentNullException(nameof(accessible));
			Document = document;
		}

		/// <summary>
		/// Each unsupported default throws rather than returning a value, so a subclass supports a
		/// feature only by overriding it.
		/// </summary>
		public virtual int StartOffset => throw new NotSupportedException();
		public virtual int EndOffset => throw new NotSupportedException();
		public override IA2Application Application => Document.Application;
		public virtual string Text => throw new NotSupportedException();
		public virtual bool IsReadOnly => throw new NotSupportedException();
		public virtual bool IsEmpty => throw new NotSupportedException();

		[IA2Operation]
		public virtual bool IsAlive => CoreIsAlive();

		public virtual bool IsSelected => throw new NotSupportedException();
		public virtual bool HasSelection => throw new NotSupportedException();
		/// <summary>
		/// CanSetText defaults to false while SetText throws, so a subclass should override both
		/// together.
		/// </summary>
		public virtual bool CanSetText => false;

		public virtual int CompareEndpoints(RangeEndpoint srcEndPoint, IRange targetRange, RangeEndpoint targetEndPoint) =>
			throw new NotSupportedException();

		public virtual IRange CreateIgnoredRange() => throw new NotSupportedException();
		public virtual IA2Paragraph GetParagraph() => throw new NotSupportedException();
		public virtual Rectangle[] GetBoundingRectangles() => throw new NotSupportedException();
		public virtual void Focus() => throw new NotSupportedException();
		public virtual bool HasCaret() => throw new NotSupportedException();
		public virtual void SelectEnd() => throw new NotSupportedException();
		public virtual void Select() => throw new NotSupportedException();
		public virtual bool IsEqual(IA2Range other) => throw new NotSupportedException();
		public virtual bool InRange(IA2Range other) => throw new NotSupportedException();
		public virtual void ScrollIntoView() => throw new NotSupportedException();
		public virtual void SetText(string value) => throw new NotSupportedException();

		IApplication IRange.Application => Application;
		IDocument IRange.Document => Document;

		/// <summary>
		/// Start and End through IRange always throw and are not forwarded to StartOffset and
		/// EndOffset.
		/// </summary>
		int IRange.Start => throw new NotSupportedException();
		int IRange.End => throw new NotSupportedException();
		bool IRange.CanGetDistanceBetweenEndpoints => false;
		/// <summary>
		/// An IRange that does not derive from IA2Range makes this cast throw InvalidCastException.
		/// </summary>
		bool IRange.IsEqual(IRange other) => IsEqual((IA2Range)other);
		bool IRange.InRange(IRange other) => InRange((IA2Range)other);

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		bool CoreIsAlive() => Accessible.IsAlive();
	}
}
