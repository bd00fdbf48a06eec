/*
 * Records a fixed piece of text at a start offset inside a paragraph. The text never changes, but
 * the start moves whenever the paragraph raises TextChanged. The old start is mapped through the
 * diffs to its new position. The subscription is made in the constructor and removed on disposal,
 * and equality is supported only against a HighlightRange.
 */
using System;
using DiffMatchPatch;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace IA2Text
{
	internal partial class IgnoredRange : IA2Range
	{
		public IgnoredRange(string text, int start, IA2Paragraph paragraph) : base(paragraph.Accessible, paragraph.Document)
		{
			_text = text;
			_start = start;
			_para = paragraph;
			// This subscription keeps the start in step with edits, and DisposeCore must remove
			// it.
			_para.TextChanged += OnParagraphTextChanged;
		}

		public override int StartOffset => _start;
		/// <summary>
		/// The end comes from the stored text length; for example, a start of 10 with "foo" gives
		/// 13.
		/// </summary>
		public override int EndOffset => _start + _text.Length;

		[IA2Operation]
		public override string Text => CoreText();

		[IA2Operation]
		public override IA2Paragraph GetParagraph() => CoreGetParagraph();

		[IA2Operation]
		public override bool IsEqual(IA2Range other) => CoreIsEqual(other);

		protected override void DisposeCore()
		{
			_para.TextChanged -= OnParagraphTextChanged;
			base.DisposeCore();
		}

		private void OnParagraphTextChanged(object sender, List<Diff> diffs)
		{
			var dmp = new diff_match_patch();
			int offset = CalculateOffset(dmp, diffs);
			_start += offset;
		}

		private int CalculateOffset(diff_match_patch dmp, List<Diff> diffs)
		{
			// A diff list that holds a single insert leaves the start where it is.
			if (diffs.Count == 1 && diffs[0].operation == Operation.INSERT)
			{
				return 0;
			}

			int oldLocation = _start;
			// diff_xIndex maps an old position to a new one; for example, "hello world" becoming
			// "hello big world" moves a start of 6 to 10, an offset of +4.
			int newLocation = dmp.diff_xIndex(diffs, _start);
			return newLocation - oldLocation;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		string CoreText() => _text;

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		IA2Paragraph CoreGetParagraph() => _para;

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		bool CoreIsEqual(IA2Range other)
		{
			if (other is HighlightRange range)
			{
				// Two ranges are equal when they share an accessible unique ID and have identical
				// start and end offsets.
				return Accessible.UniqueID == range.Accessible.UniqueID && StartOffset == range.StartOffset && EndOffset == range.EndOffset;
			}

			// Any other range type, including another IgnoredRange, is not comparable here.
			throw new NotSupportedException();
		}
	}
}
