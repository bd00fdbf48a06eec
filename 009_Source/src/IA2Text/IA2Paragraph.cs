/*
 * Wraps one accessible text object as a paragraph of a document and caches its text in an offset
 * map that is rebuilt only when needed. Reads of the text rebuild the map when the character count
 * has changed, and the document's internal text-change event forces a rebuild when it names this
 * paragraph's unique ID. Each rebuild diffs the old text against the new and raises TextChanged
 * with those diffs. The constructor subscribes to the document event and DisposeCore unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using AutomationCommon;
using DiffMatchPatch;
using ManagedIAccessible2;

namespace IA2Text
{
	public class IA2Paragraph : IA2Object
	{
		/// <summary>
		/// A single static diff engine is shared by every paragraph.
		/// </summary>
		private static readonly diff_match_patch Dmp = new diff_match_patch ();

		internal IA2Paragraph (AccessibleText accText, bool isListItem, IA2Document document)
			: base (false)
		{
			Accessible = accText ?? throw new ArgumentNullException (nameof (accText));
			_isListItem = isListItem;
			Document = document ?? throw new ArgumentNullException (nameof (document));
			_textOffsetMap = new TextOffsetMap (this);
			// Stores the starting count so that RefreshIfNecessary can compare against it. An edit
			// that leaves the count unchanged is caught only through the document event.
			_lastCharacterCount = Accessible.NCharacters;
			Document.TextChangedInternal += OnDocumentTextChanged;
			UpdateSelectionOffsetAdjustment ();
		}

		public AccessibleText Accessible { get; }

		public IA2Document Document { get; }

		internal int SelectionOffsetAdjustment { get; private set; }

		[IA2Operation]
		public IA2Range Range => new ParagraphRange (this);

		[IA2Operation]
		public int UniqueID => Accessible.UniqueID;

		[IA2Operation]
		public int IndexInParent => Accessible.IndexInParent;

		[IA2Operation]
		public string Text
		{
			get {
				RefreshIfNecessary ();
				return _textOffsetMap.Text;
			}
		}

		[IA2Operation]
		public bool IsEmpty
		{
			get {
				// Checking the character count first avoids building the text for an empty
				// paragraph.
				if (Accessible.NCharacters == 0) {
					return true;
				}
				var paraText = Text;
				if (paraText.IsNullOrWhiteSpaceEx ()) {
					return true;
				}
				if (Application.EditorInfo.App == EditorApp.VSCode) {
					if (AccessibleInfo.GetAttribute ("tag") == "h1") {
						// For VSCode, text that equals these fixed strings counts as empty.
						return paraText == "Untitled";
					}
					return paraText == "Write something, or press 'space' for AI, ' / ' for commands…";
				}
				return false;
			}
		}

		[IA2Operation]
		public bool IsListItem => _isListItem;

		[IA2Operation]
		public bool IsAlive
		{
			get {
				try {
					return IsAliveCore ();
				} catch {
					// Any exception from the accessible is treated as a dead paragraph.
					return false;
				}
			}
		}

		[IA2Operation]
		public IA2Range GetHighlightRange (int tagStart, int tagEnd, string tagText, bool disposePara = false) =>
			new HighlightRange (this, tagStart, tagEnd, tagText, disposePara);

		[IA2Operation]
		public int CompareTo (IA2Paragraph other) => Document.AccessibleComparer.Compare (Accessible, other.Accessible);

		public bool TryGetCharacterOffsets (int startOffset, int endOffset, out int start, out int end) =>
			_textOffsetMap.TryGetCharacterOffsets (startOffset, endOffset, out start, out end);

		[IA2Operation]
		public IA2Paragraph? GetPrevious ()
		{
			int relationCount = Accessible.NRelations;
			if (relationCount > 0) {
				for (int i = 0; i < relationCount; i++) {
					using (AccessibleRelation relation = Accessible.GetRelation (i)) {
						// Only the first "flowsFrom" relation and its first target are used. The
						// loop stops at that relation even when the target exposes no text.
						if (relation.RelationType == "flowsFrom") {
							if (relation.NTargets > 0) {
								Accessible2? target = relation.GetTarget (0);
								if (target != null) {
									AccessibleText? accText = target.AsAccessibleText ();
									if (accText != null) {
										// The caller owns the new paragraph, which is never marked
										// as a list item.
										return new IA2Paragraph (accText, false, Document);
									}
									// The target is disposed only when it could not be wrapped.
									target.Dispose ();
								}
							}
							break;
						}
					}
				}
			}
			return null;
		}

		[IA2Operation]
		public string GetText (int startOffset, int endOffset)
		{
			if (endOffset == -1) {
				// An end offset of -1 means the end of the text.
				endOffset = Accessible.NCharacters;
			}
			return string.Concat (GetTextChunks (startOffset, endOffset));
		}

		protected virtual bool IsAliveCore () => IndexInParent >= 0;

		protected override void DisposeCore ()
		{
			Document.TextChangedInternal -= OnDocumentTextChanged;
			// The document's own accessible may be shared, so it is left for the document to
			// dispose.
			if (!ReferenceEquals (Accessible, Document.Accessible)) {
				Accessible.Dispose ();
			}
			base.DisposeCore ();
		}

		public override @IA2Application Application => Document.Application;

		private AccessibleTextInfo AccessibleInfo => _accInfo ?? (_accInfo = new AccessibleTextInfo (Accessible));

		internal event EventHandler<List<Diff>>? TextChanged;

		internal IEnumerable<TextChunk> GetTextChunks (int start, int end)
		{
			RefreshIfNecessary ();
			return _textOffsetMap.GetTextChunks (start, end);
		}

		private void RefreshIfNecessary ()
		{
			if (Accessible.NCharacters != _lastCharacterCount) {
				Refresh ();
			}
		}

		private void Refresh ()
		{
			var textOffsetMap = new TextOffsetMap (this);
			// The diff must run before the old map is disposed because it reads the old map's
			// text.
			var diffs = Dmp.diff_main (_textOffsetMap.Text, textOffsetMap.Text);
			_textOffsetMap.Dispose ();
			_textOffsetMap = textOffsetMap;
			_lastCharacterCount = Accessible.NCharacters;
			UpdateSelectionOffsetAdjustment ();
			TextChanged?.Invoke (this, diffs);
		}

		private void UpdateSelectionOffsetAdjustment ()
		{
			// Set to 1 only for TextArea editors whose text starts with a space. For example, "
			// abc" gives 1 and "abc" gives 0.
			SelectionOffsetAdjustment = Application.EditorInfo.Type == EditorType.TextArea &&
				_textOffsetMap.Text.StartsWith (" ", StringComparison.Ordinal) ? 1 : 0;
		}

		private void OnDocumentTextChanged (object? sender, TextChangedEventArgs e)
		{
			if (e.SourceUniqueId != null && e.SourceUniqueId == UniqueID) {
				// A paragraph that is no longer alive disposes itself instead of refreshing.
				if (IsAlive) {
					Refresh ();
				} else {
					Dispose ();
				}
			}
		}

		private TextOffsetMap _textOffsetMap;
		private int _lastCharacterCount;
		private readonly bool _isListItem;
		private AccessibleTextInfo? _accInfo;
	}
}
