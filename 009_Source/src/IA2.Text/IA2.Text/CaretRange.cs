/*
 * Represents a collapsed range at the caret of one text accessible, using the caret offset
 * captured at construction. Both ends report that offset. The range owns the accessible and
 * disposes it when the range itself is disposed.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using Extensions = IA2Text.Extensions;

namespace IA2Text
{
	internal class CaretRange : IA2Range
	{
		private readonly AccessibleText _acc;

		private readonly int _caretOffset;

		public CaretRange(AccessibleText acc, IA2Document document)
			: base(acc, document, true)
		{
			_acc = acc;
			// Read once here, so later caret moves do not change this range.
			_caretOffset = _acc.CaretOffset;
		}

		[IA2Operation]
		public override int StartOffset
		{
			get
			{
				return _caretOffset;
			}
		}

		[IA2Operation]
		public override int EndOffset
		{
			get
			{
				return _caretOffset;
			}
		}

		[IA2Operation]
		public override bool HasSelection
		{
			get
			{
				// Only the first selection is checked, and its bounds are inclusive: with a
				// selection from 3 to 8, a caret at 8 counts.
				if (_acc.NSelections > 0)
				{
					int startOffset = 0;
					int endOffset = _acc.GetSelection(0, ref startOffset);
					if (_caretOffset >= startOffset && _caretOffset <= endOffset)
					{
						return true;
					}
				}
				return false;
			}
		}

		[IA2Operation]
		public override bool InRange(IA2Range other)
		{
			if (other is HighlightRange highlightRange)
			{
				return highlightRange.HasCaret();
			}
			// Only highlight ranges can be compared; any other kind of range throws.
			throw new NotSupportedException();
		}

		public override Rectangle[] GetBoundingRectangles()
		{
			// Covers the single character just after the caret.
			return Extensions.GetBoundingRectangles(Accessible, _caretOffset, _caretOffset + 1).ToArray();
		}

		protected override void DisposeCore()
		{
			_acc.Dispose();
			base.DisposeCore();
		}
	}
}
