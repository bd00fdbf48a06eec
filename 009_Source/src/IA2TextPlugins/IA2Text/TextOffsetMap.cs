using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutomationCommon;
using ManagedIAccessible2;

namespace IA2Text
{
	/// <summary>
	/// Provides mapping between string offsets and TextChunks.
	/// Handles processing AccessibleText children exposed as embedded objects.
	/// </summary>
	internal partial class TextOffsetMap: IDisposable
	{
		const char ObjectReplacementChar = '\uFFFC';
		const string ObjectReplacementString = "\uFFFC";
		const string NonBreakingSpaceString = "\u00A0";
		const int RoleSystemLink = 0x1E;

		readonly TextChunk[] _textChunks;
		readonly IA2Paragraph _para;

		StringInfo _textInfo;

		public TextOffsetMap(IA2Paragraph paragraph)
		{
			_para = paragraph ?? throw new ArgumentNullException(nameof(paragraph));
			// Chunks and Text are built once; later changes to the accessible are not reflected.
			this._textChunks = GetTextChunks(_para.Accessible, _para.IsListItem).ToArray();
			this.Text = string.Concat<TextChunk>(this._textChunks);
		}

		public string Text { get; }

		/// <summary>
		/// Gets the StringInfo instance corresponding to the Text property.
		/// </summary>
		public StringInfo TextInfo => _textInfo ?? (_textInfo = new StringInfo(Text));

		public IEnumerable<TextChunk> GetTextChunks(int start, int end)
		{
			if (_para.Application.EditorInfo.App == EditorApp.VSCode && string.IsNullOrWhiteSpace(Text))
			{
				// foldable code can cause the entire range to be empty;
				// just return empty so that the text range will be null
				yield break;
			}
			TextElementOffsetsToCharOffsets(ref start, ref end);
			int chunkStart = 0;
			foreach (var chunk in this._textChunks)
			{
				// Chunk offset span equals its text length, even for trimmed Monaco chunks, so
				// chunkEnd is the chunk's end within Text.
				var chunkEnd = chunkStart + chunk.EndOffset - chunk.StartOffset;
				if (chunkStart >= end)
					yield break;
				if (chunkEnd <= start)
				{
					chunkStart += chunk.Text.Length;
					continue;
				}
				// Clip to the requested range relative to this chunk, e.g. chunks "ab" and "cd"
				// with range 1..3 yield "b" at offsets 1..2 and "c" at offsets 0..1 of the second
				// chunk.
				var rangeStart = Math.Max(chunkStart, start) - chunkStart;
				var rangeEnd = Math.Min(chunkEnd, end) - chunkStart;
				var text = chunk.Text.Substring(rangeStart, rangeEnd - rangeStart);
				yield return new TextChunk(chunk.Accessible, chunk.StartOffset + rangeStart, chunk.StartOffset + rangeEnd, text, _para);
				chunkStart += chunk.Text.Length;
			}
		}

		public bool TryGetCharacterOffsets(int startOffset, int endOffset, out int start, out int end)
		{
			start = -1;
			end = -1;

			// With no chunks, both outputs stay -1.
			if (this._textChunks.Length == 0) return false;

			// offsets in chunks are absolute, and includes a line delimiter for each paragraph
			// the text range offsets are relative to the text range itself, so we need to compensate
			// so keep track of the running offset across chunks
			var rangeOffset = 0;
			foreach (var chunk in this._textChunks)
			{
				// chunks after the first that start at offset 0 are skipped
				if (chunk.StartOffset == 0 && chunk != _textChunks[0])
				{
					// running offset still includes their length
					rangeOffset += chunk.Text.Length;
					continue;
				}

				// Start must lie strictly inside a chunk, while end may equal the chunk's
				// EndOffset, so a range ending exactly at a chunk boundary still resolves.
				if (start == -1 && startOffset >= chunk.StartOffset && startOffset < chunk.EndOffset)
				{
					start = rangeOffset + startOffset - chunk.StartOffset;
				}

				if (end == -1 && endOffset >= chunk.StartOffset && endOffset <= chunk.EndOffset)
				{
					end = rangeOffset + endOffset - chunk.StartOffset;
				}

				if (start >= 0 && end >= 0) break;

				rangeOffset += chunk.Text.Length;
			}
			return (start >= 0 && end >= 0);
		}

		IEnumerable<TextChunk> GetTextChunks(AccessibleText accText, bool isListItem)
		{
			var text = _para.Document.GetText(accText);
			if (string.IsNullOrEmpty(text))
				yield break;
			if (text.Contains(ObjectReplacementChar))
			{
				// paragraphs can include hyperlinks
				// the paragraph includes the embedded child chars ('\ufffc') as placeholders
				// we need to walk the text, exposing each hyperlink and breaking out each text chunk as we go
				var hypertext = accText.AsAccessibleHypertext();
				if (hypertext != null && hypertext.NHyperlinks > 0)
				{
					int last = 0;

					foreach (var toffset in AutomationCommon.Utils.AllIndicesOf(text, ObjectReplacementChar))
					{
						// html lists have the bullet char as a child of the list item
						// we want to avoid exposing the bullet as separate char if we're exposing the list item as text
						if (toffset == 0 && isListItem)
						{
							last = toffset + 1;
							continue;
						}
						// Adjacent placeholders produce no empty text chunk between them.
						if (toffset > last)
						{
							var substring = text.Substring(last, toffset - last);
							var range = new TextChunk(hypertext, last, toffset, substring, _para);
							yield return range;
						}
						var index = hypertext.GetHyperlinkIndex(toffset);
						// embedded content might not be text - ignore the failures
						var link = hypertext.GetHyperlink(index).AsAccessibleText();
						if (link != null)
						{
							// monaco editor uses a link as a child which spans the entire line
							// the editor code already bulds a text chunk from the line in the editor paragraph;
							// need to trim the leading/trailing nbsps from the child to avoid dupes at the beginning/end of each line
							if (_para.Application.EditorInfo.App == EditorApp.Monaco && link.Role == RoleSystemLink)
							{
								var chunks = GetTextChunks(link, false).ToArray();
								// Only a single child chunk is trimmed; multiple chunks pass
								// through unchanged.
								if (chunks.Length == 1)
								{
									var chunk = chunks[0];
									if (chunk.Text != null && chunk.Text.StartsWith(NonBreakingSpaceString) && chunk.Text.EndsWith(NonBreakingSpaceString))
									{
										// Both offsets shift inward by one so they still match the
										// trimmed text.
										chunk = new TextChunk(chunk.Accessible, chunk.StartOffset + 1, chunk.EndOffset - 1,
											chunk.Text.Substring(1, chunk.Text.Length - 2), chunk.Paragraph);
									}

									yield return chunk;
								}
								else
								{
									foreach (var chunk in chunks)
									{
										yield return chunk;
									}
								}
							}
							else
							{
								foreach (var chunk in GetTextChunks(link, false))
								{
									yield return chunk;
								}
							}
						}
						else
						{
							// A non-text embedded object keeps its placeholder as a one-char
							// chunk.
							var range = new TextChunk(hypertext, toffset, toffset + 1, ObjectReplacementString, _para);
							yield return range;
						}

						last = toffset + 1;
					}

					if (last < text.Length)
					{
						int end = text.Length;
						var substring = text.Substring(last, end - last);
						var range = new TextChunk(hypertext, last, end, substring, _para);
						yield return range;
					}
					// Stops here so the whole-text chunk below is not emitted as well.
					yield break;
				}
			}
			// a listitem can be exposed as text + a child (e.g. the bullet char)
			// For those cases, we just want to expose the text after the child
			if (isListItem && accText.ChildCount > 1 && accText.TryGetChild(0, out var first))
			{
				using (first)
				{
					var childText = first.AsAccessibleText();
					if (childText != null)
					{
						// see if there is a text string after the child's text
						var nontext = _para.Document.GetText(childText);
						var remaining = text.Substring(nontext.Length);
						if (!string.IsNullOrEmpty(remaining))
						{
							// The chunk starts after the child's text length, assuming the child's
							// text is the leading part of the item text.
							yield return new TextChunk(accText, nontext.Length, text.Length, remaining, this._para);
						}
						yield break;
					}
				}
			}
			yield return new TextChunk(accText, 0, text.Length, text, this._para);
		}

		void TextElementOffsetsToCharOffsets(ref int start, ref int end)
		{
			// StringInfo.SubstringByTextElements rejects a starting element when the string has no
			// text elements, so empty text maps straight to 0.
			if (Text.Length == 0)
			{
				start = 0;
				end = 0;
				return;
			}
			start = TextInfo.SubstringByTextElements(0, start).Length;
			end = TextInfo.SubstringByTextElements(0, end).Length;
		}

		public void Dispose()
		{
		}
	}
}
