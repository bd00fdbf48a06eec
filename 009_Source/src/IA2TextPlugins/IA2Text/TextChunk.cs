using System;
using System.Collections.Generic;
using System.Drawing;
using AutomationCommon;
using IAccessible2Lib;
using ManagedIAccessible2;

namespace IA2Text
{
	/// <summary>
	/// Represents a chunk of text between embedded characters.
	/// </summary>
	internal partial class TextChunk
	{
		readonly EditorType _editorType;

		public TextChunk(AccessibleText accessible, int startOffset, int endOffset, string text, IA2Paragraph paragraph)
		{
			_editorType = paragraph.Application.EditorInfo.Type;
			Accessible = accessible;
			StartOffset = startOffset;
			EndOffset = endOffset;
			Text = text;
			Paragraph = paragraph;
		}

		public AccessibleText Accessible { get; }
		public IA2Paragraph Paragraph { get; }
		public int StartOffset { get; }
		public int EndOffset { get; }

		public int StartOffsetForSelection => AdjustOffsetForSelection(StartOffset);
		public int EndOffsetForSelection => AdjustOffsetForSelection(EndOffset);

		public string Text { get; }

		public bool ContainsCaret
		{
			get
			{
				var caretOffset = Accessible.CaretOffset;
				return caretOffset >= StartOffset && caretOffset <= EndOffset;
			}
		}

		public bool IsSelected
		{
			get
			{
				if (Accessible.NSelections > 0)
				{
					var selectionEnd = Accessible.GetSelection(0, out var selectionStart);
					return StartOffsetForSelection >= selectionStart && EndOffsetForSelection <= selectionEnd;
				}
				return false;
			}
		}

		public IEnumerable<Rectangle> GetBoundingRectangles()
		{
			// we need to compute a rectangle for each text line over which this chunk spans.
			// algorithm compares the y coordinates of the origin and extent rectangles of the char chunk.
			// if the y coordinates are the same there is only one line; yield the bounding rectangle containing both.
			// otherwise find the line containing the first character of the chunk;
			// yield the bouding rectangle containing the origin and the end of that line;
			// then walk through the following lines yielding their bounding rectangles,
			// until the line containing the extent of the chunk is reached;
			// yield rectangle containing the first character in that line and the extent of the chunk.
			var textStart = GetCharacterBounds(this.StartOffset);
			var textEnd = this.GetCharacterBounds(this.EndOffset - 1);

			// if start and end are on the same line, return rectangle containing both
			if (textStart.Y == textEnd.Y || AllOnOneLine(this.Accessible, this.StartOffset, this.EndOffset))
			{
				yield return Rectangle.Union(textStart, textEnd);
				yield break;
			}

			IA2TextBoundaryType type = IA2TextBoundaryType.IA2_TEXT_BOUNDARY_LINE;

			// get the line containing the first character in the text chunk
			this.Accessible.GetTextAtOffset(this.StartOffset, type, out var _, out var endChunkOffset);

			// yield the rect containing the first character in the chunk and the extent of that same line (last character before the next line)
			var firstLineEnd = GetCharacterBounds(endChunkOffset - 1);
			yield return Rectangle.Union(textStart, firstLineEnd); // first line

			// step through the parent line text for the rest of the chars 
			for (int offset = endChunkOffset; offset > 0; )
			{
				// get the next line
				this.Accessible.GetTextAtOffset(offset, type, out var lineStartOffset, out endChunkOffset);

				// if we get to the beginning of line, we've been in a circle, so we're done
				if (lineStartOffset < offset) break;

				// if this line is the last line of the chunk, yield the rect up to the extent of the chunk and stop iterating
				var lastLineStart = GetCharacterBounds(lineStartOffset);

				if (lastLineStart.Y == textEnd.Y)
				{
					yield return Rectangle.Union(lastLineStart, textEnd);
					break;
				}

				// get the rectangle containing the first character in that line and the extent of the line
				var lastLineExtent = GetCharacterBounds(endChunkOffset - 1);
				yield return Rectangle.Union(lastLineStart, lastLineExtent);

				// set up the next loop
				offset = endChunkOffset;
			}
		}

		public TextChunk Clone()
		{
			return (TextChunk) this.MemberwiseClone();
		}

		public override string ToString()
		{
			return Text;
		}

		int AdjustOffsetForSelection(int offset)
		{
			if (offset > 0)
			{
				var adjustment = Paragraph.SelectionOffsetAdjustment;
				if (adjustment != 0 && Accessible.IsEqual(Paragraph.Accessible))
				{
					return offset + adjustment;
				}
			}
			return offset;
		}

		Rectangle GetCharacterBounds(int offset)
		{
			var extents = Accessible.GetCharacterExtents(offset, IA2CoordinateType.IA2_COORDTYPE_SCREEN_RELATIVE);
			if (this._editorType == EditorType.Monaco && extents.Width <= 1 && offset > 0)
			{
				// previous character may be the line delimiter
				extents = Accessible.GetCharacterExtents(offset - 1, IA2CoordinateType.IA2_COORDTYPE_SCREEN_RELATIVE);
				extents.Offset(extents.Width, 0);
			}
			return extents;
		}

		static bool AllOnOneLine(AccessibleText acc, int startOffset, int endOffset)
		{

			acc.GetTextAtOffset(startOffset, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_LINE, out var startChunkStartOffset, out var startChunkEndOffset);
			acc.GetTextAtOffset(endOffset, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_LINE, out var endChunkStartOffset, out var endChunkEndOffset);
			return startChunkStartOffset == endChunkStartOffset && startChunkEndOffset == endChunkEndOffset;
		}
	}
}
