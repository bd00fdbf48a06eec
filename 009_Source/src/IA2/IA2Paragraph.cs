/*
 * Wraps one accessible text object as a paragraph and caches its text in a TextOffsetMap. The
 * cache is rebuilt in two cases: when the live character count differs from the last recorded one,
 * or when the document reports a change for this paragraph's unique ID. Each rebuild diffs the old
 * and new text with diff-match-patch and raises TextChanged with the diffs, so ranges tied to the
 * paragraph can shift their offsets. Public operations delegate to private Core methods, and
 * disposal detaches from the document.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using AutomationCommon;
using DiffMatchPatch;
using ManagedIAccessible2;
using MethodBoundaryAspect.Fody.Attributes;

namespace IA2Text
{
	public partial class IA2Paragraph : IA2Object
	{
		internal IA2Paragraph(AccessibleText accText, bool isListItem, IA2Document document) : base(false)
		{
			Accessible = accText ?? throw new ArgumentNullException(nameof(accText));
			_isListItem = isListItem;
			Document = document ?? throw new ArgumentNullException(nameof(document));
			// The map must exist before UpdateSelectionOffsetAdjustment runs below, because that
			// method reads its Text.
			_textOffsetMap = new TextOffsetMap(this);

			// This recorded count is what RefreshIfNecessary compares against to detect edits.
			_lastCharacterCount = Accessible.NCharacters;
			Document.TextChangedInternal += OnDocumentTextChanged;
            UpdateSelectionOffsetAdjustment();
		}

		public override IA2Application Application => Document.Application;

		[IA2Operation]
		public IA2Range Range => CoreRange();

		[IA2Operation]
		public int UniqueID => CoreUniqueID();

		[IA2Operation]
		public int IndexInParent => CoreIndexInParent();

		[IA2Operation]
		public string Text => CoreText();

		[IA2Operation]
		public bool IsEmpty => CoreIsEmpty();

		[IA2Operation]
		public bool IsListItem => CoreIsListItem();

		internal event EventHandler<List<Diff>> TextChanged;

		[IA2Operation]
		public IA2Range GetHighlightRange(int tagStart, int tagEnd, string tagText) =>
			CoreGetHighlightRange(tagStart, tagEnd, tagText);

		[IA2Operation]
		public int CompareTo(IA2Paragraph other) => CoreCompareTo(other);

		protected override void DisposeCore()
		{
			Document.TextChangedInternal -= OnDocumentTextChanged;

			// The paragraph's accessible can be the document's own object, and disposing it here
			// would break the document.
			if (!ReferenceEquals(Accessible, Document.Accessible))
			{
				Accessible.Dispose();
			}

			base.DisposeCore();
		}

		internal IEnumerable<TextChunk> GetTextChunks(int start, int end)
		{
			RefreshIfNecessary();
			return _textOffsetMap.GetTextChunks(start, end);
		}

		private void RefreshIfNecessary()
		{
			// Only the character count is compared, so an edit that keeps the length the same is
			// picked up only through OnDocumentTextChanged.
			if (Accessible.NCharacters != _lastCharacterCount)
			{
				Refresh();
			}
		}

		private void Refresh()
		{
			// The new map is built before the old one is disposed so both texts are available to
			// diff; for example, "cat" to "cart" gives EQUAL "ca", INSERT "r", EQUAL "t".
			var newOffsetMap = new TextOffsetMap(this);
			List<Diff> diffs = new diff_match_patch().diff_main(_textOffsetMap.Text, newOffsetMap.Text);

			_textOffsetMap.Dispose();
			_textOffsetMap = newOffsetMap;
			_lastCharacterCount = Accessible.NCharacters;
			UpdateSelectionOffsetAdjustment();

			// The event is raised last, so handlers see the new map, count and adjustment already
			// in place.
			TextChanged?.Invoke(this, diffs);
		}

		private void UpdateSelectionOffsetAdjustment()
		{
			// The value is 1 only for that one editor type when the text starts with a space, such
			// as " abc"; otherwise it is 0.
			SelectionOffsetAdjustment = Application.EditorInfo.Type == EditorType.AzureOpenAI && _textOffsetMap.Text.StartsWith(" ") ? 1 : 0;
		}

		private void OnDocumentTextChanged(object sender, TextChangedEventArgs e)
		{
			// Events for other paragraphs, or events with no source ID, are ignored.
			if (e.SourceUniqueId != null && e.SourceUniqueId == UniqueID)
			{
				if (Accessible.IsAlive())
				{
					Refresh();
				}
				else
				{
					// A dead accessible cannot be re-read, so the paragraph disposes itself
					// instead of refreshing.
					Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		IA2Range CoreRange() => new ParagraphRange(this);

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		int CoreUniqueID() => Accessible.UniqueID;

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		int CoreIndexInParent() => Accessible.IndexInParent;

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		string CoreText()
		{
			RefreshIfNecessary();
			return _textOffsetMap.Text;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		bool CoreIsEmpty() => Accessible.NCharacters == 0 || Text.IsNullOrWhiteSpace();

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		bool CoreIsListItem() => _isListItem;

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		IA2Range CoreGetHighlightRange(int tagStart, int tagEnd, string tagText) =>
			new HighlightRange(this, tagStart, tagEnd, tagText);

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		int CoreCompareTo(IA2Paragraph other) => Document.AccessibleComparer.Compare(Accessible, other.Accessible);
	}
}
