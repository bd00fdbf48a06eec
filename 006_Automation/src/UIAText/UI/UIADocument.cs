/*
 * Wraps a UI Automation text pattern and its editor element as a document, listening for the
 * editor's text-changed and selection-changed automation events and handling them through
 * AT.BeginInvoke. On a text change the document range and tracked ranges are invalidated and the
 * TextChanged event is raised. When tracking is on, a 100 ms debounced pass refreshes the virtual
 * document, diffs the old and new text with diff-match-patch, and shifts, refreshes or disposes
 * each live tracked range. A locked NeedsUpdateTrackedRanges flag links the event side to the
 * update pass. Paragraphs are read by walking the document one paragraph unit at a time.
 */
using DiffMatchPatch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AutomationCommon;
using MethodBoundaryAspect.Fody.Attributes;
using PRITENOTextObjectModel;
using UIAText.Utils;
using UIAutomationClient;

namespace UIAText
{
	public class UIADocument : UIAObject, IDocument, IDisposable, IUIAutomationEventHandler
	{
		/// <summary>
		/// These two ids match UI Automation's text selection changed and text changed event
		/// identifiers, and they are compared against the eventId passed to HandleAutomationEvent.
		/// </summary>
		private const int TextSelectionChangedEventId = 20014;
		private const int TextChangedEventId = 20015;
		/// <summary>
		/// One static diff_match_patch instance is shared by every document for diff_main and
		/// diff_xIndex.
		/// </summary>
		private static readonly diff_match_patch Dmp = new diff_match_patch();

		public event EventHandler<TextChangedEventArgs> TextChanged;

		private readonly IUIAutomationTextPattern _textPattern;
		private readonly IUIAutomationElement _editor;

		private readonly Debouncer _textChangeDebouncer = new Debouncer();

		private readonly DocumentRange _docRange;
		private readonly VirtualDocument _vDoc;

		internal UIADocument(IUIAutomationTextPattern textPattern, IUIAutomationElement editor, UIAApplication application)
			: base(true)
		{
			_textPattern = textPattern;
			_editor = editor;
			Application = application;

			// Editors of type RemoteDocumentOnlyText never track ranges, so _vDoc is only created
			// when this flag is true.
			_shouldTrackRanges = Application.ShouldTrackRanges && Application.EditorType != EditorType.RemoteDocumentOnlyText;
			_docRange = CreateDocumentRange();
			if (_shouldTrackRanges)
			{
				_vDoc = CreateVirtualDocument(_docRange);
			}

			// Both registrations watch only the editor element itself, and both deliver to this
			// object's HandleAutomationEvent.
			UIA.AddAutomationEventHandler(TextChangedEventId, _editor, TreeScope.TreeScope_Element, UIA.CreateCacheRequestWithElementModeNone(), this);
			UIA.AddAutomationEventHandler(TextSelectionChangedEventId, _editor, TreeScope.TreeScope_Element, UIA.CreateCacheRequestWithElementModeNone(), this);
		}

		public string FullName => string.Empty;

		[UIAOperation]
		public IEnumerable<UIARange> Paragraphs
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get => GetParagraphs();
		}

		public UIARange Content => _docRange;

		[UIAOperation]
		public UIARange Selection
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				// Only the first range of the selection is used. If IsSelectionValid returns false
				// or throws, the finally block disposes the wrapper and the getter returns null.
				IUIAutomationTextRangeArray selection = _textPattern.GetSelection();
				if (selection != null && selection.Length > 0)
				{
					SelectionRange result = new SelectionRange(selection.GetElement(0), this);
					bool isValid = false;
					try
					{
						isValid = IsSelectionValid(result);
						if (isValid)
						{
							return result;
						}
					}
					catch
					{
					}
					finally
					{
						if (!isValid)
						{
							result.Dispose();
						}
					}
				}

				return null;
			}
		}

		protected virtual bool IsSelectionValid(UIARange selection)
		{
			return true;
		}

		public override UIAApplication Application { get; }

		public IUIAutomation6 UIA => Application.UIA;

		public UIAWindow Window => Application.Window;

		public Task InProgressSetTextOperation { get; internal set; }

		internal IUIAutomationTextPattern TextPattern => _textPattern;

		internal VirtualDocument VirtualDocument => _vDoc;

		internal IReadOnlyList<TrackedRange> TrackedRanges => _trackedRanges.GetLiveItems();

		#region IUIAutomationEventHandler Members

		void IUIAutomationEventHandler.HandleAutomationEvent(IUIAutomationElement sender, int eventId)
		{
			// Events that arrive after disposal are dropped.
			if (IsDisposed)
			{
				return;
			}

			if (eventId == TextSelectionChangedEventId)
			{
				OnTextSelectionChanged(sender);
			}
			else if (eventId == TextChangedEventId)
			{
				OnTextChanged(sender);
			}
		}

		#endregion

		#region Text Changed

		private readonly WeakCollection<TrackedRange> _trackedRanges = new WeakCollection<TrackedRange>();
		private readonly bool _shouldTrackRanges;
		/// <summary>
		/// This is set on every text change while tracking is on and cleared at the start of each
		/// update pass. The lock guards it because the event side and the update pass both touch
		/// it.
		/// </summary>
		private bool _needsUpdateTrackedRanges;
		private readonly object _needsUpdateTrackedRangesLock = new object();

		private bool NeedsUpdateTrackedRanges
		{
			get
			{
				lock (_needsUpdateTrackedRangesLock)
				{
					return _needsUpdateTrackedRanges;
				}
			}
			set
			{
				lock (_needsUpdateTrackedRangesLock)
				{
					_needsUpdateTrackedRanges = value;
				}
			}
		}

		private bool UpdateTrackedRangesInProgress { get; set; }

		private void OnTextChanged(IUIAutomationElement sender)
		{
			InvalidateText();
		}

		protected virtual void OnTextChanged()
		{
			// The document range and tracked ranges are invalidated first, so handlers of
			// TextChanged below read fresh text. The debounce means a burst of edits within 100 ms
			// yields a single diff pass.
			Content.Invalidate();

			foreach (TrackedRange range in TrackedRanges)
			{
				if (range.InvalidateOnTextChange)
				{
					range.Invalidate();
				}
			}

			if (_shouldTrackRanges)
			{
				_textChangeDebouncer.Debounce(100, _ =>
				{
					AT.BeginInvoke(() =>
					{
						UpdateTrackedRanges();
					});
				});
			}

			RaiseTextChanged(TextChangedEventArgs.Default);
		}

		protected void RaiseTextChanged(TextChangedEventArgs e)
		{
			TextChanged?.Invoke(this, e);
		}

		public void InvalidateText()
		{
			if (_shouldTrackRanges)
			{
				// The flag is raised before OnTextChanged is queued, so the debounced update pass
				// finds work to do.
				NeedsUpdateTrackedRanges = true;
			}

			AT.BeginInvoke(() =>
			{
				OnTextChanged();
			});
		}

		private readonly Debouncer _textSelectionChangeDebouncer = new Debouncer();

		private void OnTextSelectionChanged(IUIAutomationElement sender)
		{
			// In the Word comment editor, selection events are coalesced over 400 ms. In a web app
			// editor, a selection change is also treated as a text change.
			if (Application.IsWordCommentEditor)
			{
				_textSelectionChangeDebouncer.Debounce(400, _ =>
				{
					AT.BeginInvoke(() =>
					{
						OnTextSelectionChanged();
					});
				});
			}
			else
			{
				AT.BeginInvoke(() =>
				{
					OnTextSelectionChanged();
				});

				if (Application.EditorInfo.App == EditorApp.WebApp)
				{
					InvalidateText();
				}
			}
		}

		public event EventHandler TextSelectionChanged;

		protected virtual TreeScope TextSelectionChangedEventScope => TreeScope.TreeScope_Element;

		protected virtual void OnTextSelectionChanged()
		{
			TextSelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		[UIAOperation]
		public UIARangeArray GetVisibleRanges()
		{
			// When the pattern returns null or an empty array, the shared UIARangeArray.Empty is
			// returned instead.
			IUIAutomationTextRangeArray rangeArr = _textPattern.GetVisibleRanges();
			if (rangeArr != null)
			{
				int length = rangeArr.Length;
				if (length > 0)
				{
					return new UIARangeArray(rangeArr, length, this);
				}
			}

			return UIARangeArray.Empty;
		}

		[UIAOperation]
		public void Update()
		{
			UpdateTrackedRanges();
		}

		internal void UpdateTrackedRanges()
		{
			if (!_shouldTrackRanges)
			{
				return;
			}

			// The flag is cleared before each pass, so a change that arrives during
			// UpdateTrackedRangesCore sets it again and causes one more iteration.
			while (NeedsUpdateTrackedRanges)
			{
				NeedsUpdateTrackedRanges = false;

				UpdateTrackedRangesInProgress = true;
				try
				{
					UpdateTrackedRangesCore();
				}
				finally
				{
					UpdateTrackedRangesInProgress = false;
				}
			}
		}

		protected virtual void UpdateTrackedRangesCore()
		{
			// The old text is captured before TryRefresh replaces it; it is the baseline for the
			// diff.
			string oldText = _vDoc.Text;
			// When refresh fails, the work is retried later through AT.Dispatcher. The flag is set
			// again inside that callback, because the loop in UpdateTrackedRanges has already
			// cleared it.
			if (_vDoc.TryRefresh(out bool changed) == false)
			{
				AT.Dispatcher.BeginInvoke(new Action(() =>
				{
					if (IsDisposed)
					{
						return;
					}

					NeedsUpdateTrackedRanges = true;
					UpdateTrackedRanges();
				}));
				return;
			}

			if (changed)
			{
				string newText = _vDoc.Text;

				IReadOnlyList<TrackedRange> trackedRanges = TrackedRanges;
				if (trackedRanges.Count > 0)
				{
					List<Diff> diffs = Dmp.diff_main(oldText, newText);

					// When there are more than 100 inserted or deleted segments, all tracked
					// ranges are discarded instead of remapped one by one.
					if (diffs.Count(x => !(x.operation == Operation.EQUAL)) > 100)
					{
						ClearTrackedRanges();
						return;
					}

					// Any range whose update returns false or throws is disposed.
					foreach (TrackedRange range in trackedRanges.Where(x => !x.IsDisposed))
					{
						bool isUpdated = false;
						try
						{
							isUpdated = TryUpdateTrackedRange(range, diffs);
						}
						catch
						{
						}
						finally
						{
							if (!isUpdated)
							{
								range.Dispose();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A highlight that is still valid is left untouched. An invalid one is shifted by its
		/// start offset and refreshed if the shift does not make it valid. A selection moves each
		/// endpoint by its own offset and always survives. Other ranges are shifted, or refreshed
		/// when shifting fails or when only a refresh is pending.
		/// </summary>
		private protected virtual bool TryUpdateTrackedRange(TrackedRange r, List<Diff> diffs)
		{
			if (r is HighlightRange highlight)
			{
				if (!highlight.IsValid)
				{
					int offset = CalculateOffset(diffs, r);
					if (offset != 0)
					{
						if (r.TryShift(offset) && highlight.IsValid)
						{
							return true;
						}

						return r.TryRefresh();
					}

					return r.NeedsRefresh && r.TryRefresh();
				}
			}
			else if (r is SelectionRange selection)
			{
				CalculateOffsets(diffs, r, out int startOffset, out int endOffset);

				if (startOffset != 0 || endOffset != 0)
				{
					selection.Shift(startOffset, endOffset);
				}

				return true;
			}
			else
			{
				int offset = CalculateOffset(diffs, r);
				if (offset != 0)
				{
					if (r.TryShift(offset) || r.TryRefresh())
					{
						return true;
					}

					return false;
				}
				else if (r.NeedsRefresh)
				{
					return r.TryRefresh();
				}
			}

			return true;
		}

		internal void StartTracking(TrackedRange range)
		{
			if (range.ShouldTrack)
			{
				_trackedRanges.Add(range);
			}
		}

		internal void StopTracking(TrackedRange range)
		{
			if (range.ShouldTrack)
			{
				_trackedRanges.Remove(range);
			}
		}

		private void ClearTrackedRanges()
		{
			// Each range is removed from tracking before disposal, and a dispose that throws does
			// not stop the loop.
			foreach (TrackedRange range in TrackedRanges)
			{
				StopTracking(range);
				
				try
				{
					range.Dispose();
				}
				catch
				{
				}
			}
		}

		protected void Reset()
		{
			// The virtual document takes the current text as its new baseline without diffing, all
			// tracked ranges are dropped, and listeners get Reset set to true.
			Content.Invalidate();

			_vDoc.TryRefresh(out _);
			ClearTrackedRanges();
			RaiseTextChanged(new TextChangedEventArgs(true));
		}

		public virtual void ResetIfInvalid()
		{
			throw new NotSupportedException();
		}

		[UIAOperation]
		public void RefreshTrackedRanges()
		{
			RefreshTrackedRangesCore();
		}

		protected virtual void RefreshTrackedRangesCore()
		{
		}

		#endregion

		/// <summary>
		/// The walk starts from a collapsed clone of the document and expands to
		/// Application.ParagraphUnit on each step. Blank paragraphs are skipped. Each yielded range
		/// wraps a clone, so moving current afterwards does not alter it.
		/// </summary>
		protected virtual IEnumerable<UIARange> GetParagraphs()
		{
			UIARange doc = Content;
			UIARange current = doc.Clone();
			current.Collapse(PRITENOTextObjectModel.RangeEndpoint.Start);

			while (true)
			{
				ParagraphRange result = null;

				current.ExpandToEnclosingUnit(Application.ParagraphUnit);

				string text = current.Text;
				if (string.IsNullOrWhiteSpace(text) == false)
				{
					bool isValid = true;
					if (Application.EditorApp == EditorApp.Outlook && Application.EditorType == EditorType.RemoteDocumentOnlyText)
					{
						// For this editor, a paragraph whose vertical-tab-separated lines begin
						// with From:, Sent: and To: ends the enumeration, so nothing after such a
						// header block is returned.
						if (text.Contains("\v"))
						{
							string[] splitText = text.Split('\v');
							if (splitText.Length >= 4
								&& splitText[0].StartsWith("From:", StringComparison.Ordinal)
								&& splitText[1].StartsWith("Sent:", StringComparison.Ordinal)
								&& splitText[2].StartsWith("To:", StringComparison.Ordinal))
							{
								yield break;
							}
						}

						// A paragraph is skipped when its endpoints are more than one character
						// further apart than its Text length.
						if (current.CompareEndpoints(PRITENOTextObjectModel.RangeEndpoint.End, current, PRITENOTextObjectModel.RangeEndpoint.Start) - text.Length > 1)
						{
							isValid = false;
						}
					}

					if (isValid)
					{
						result = CreateParagraphRange(current.InnerObject.Clone());
					}
				}

				if (result != null)
				{
					yield return result;
				}

				// Enumeration stops when the end can no longer move one unit or has reached the
				// document end. Otherwise current collapses to its end to begin the next
				// paragraph.
				if (current.MoveEnd(1) == 0 || current.CompareEndpoints(PRITENOTextObjectModel.RangeEndpoint.End, doc, PRITENOTextObjectModel.RangeEndpoint.End) >= 0)
				{
					break;
				}

				current.Collapse(PRITENOTextObjectModel.RangeEndpoint.End);
			}
		}

		protected override void DisposeCore()
		{
			// The debouncers are disposed before the document range so that no pending update runs
			// against a disposed range.
			_textChangeDebouncer.Dispose();
			_textSelectionChangeDebouncer?.Dispose();
			_docRange.ForceDispose();

			base.DisposeCore();
		}

		#region Custom doc support

		private protected virtual DocumentRange CreateDocumentRange()
		{
			return new DocumentRange(this);
		}

		internal virtual ParagraphRange CreateParagraphRange(IUIAutomationTextRange para, string origin = "")
		{
			return new ParagraphRange(para, this, origin);
		}

		private protected virtual VirtualDocument CreateVirtualDocument(DocumentRange documentRange)
		{
			return new VirtualDocument(documentRange);
		}

		#endregion

		private static int CalculateOffset(List<Diff> diffs, UIARange r)
		{
			// A lone INSERT means the old text was empty, so there is no old position to map.
			// Otherwise, take old "abc def" and new "abXc def": the diffs are EQUAL "ab", INSERT
			// "X", EQUAL "c def". A range starting at 4 maps to 5, giving an offset of 1, while a
			// range starting at 1 keeps an offset of 0.
			if (diffs.Count == 1 && diffs[0].operation == Operation.INSERT)
			{
				return 0;
			}

			int start = r.Start;
			int offset = Dmp.diff_xIndex(diffs, start) - start;

			return offset;
		}

		private static void CalculateOffsets(List<Diff> diffs, UIARange r, out int startOffset, out int endOffset)
		{
			if (diffs.Count == 1 && diffs[0].operation == Operation.INSERT)
			{
				startOffset = 0;
				endOffset = 0;
				return;
			}

			int start = r.Start;
			int end = r.End;

			// Each endpoint is mapped separately, so an edit inside the selection moves only
			// newEnd. For example, inserting 3 characters between start 2 and end 6 gives a start
			// offset of 0 and an end offset of 3.
			int newStart = Dmp.diff_xIndex(diffs, start);
			int newEnd = Dmp.diff_xIndex(diffs, end);

			startOffset = newStart - start;
			endOffset = newEnd - end;
		}

		#region IDocument Members

		IApplication IDocument.Application => Application;

		bool IDocument.ShowInsertionsAndDeletionsInline => false;

		IRange IDocument.CaretRange => Application.GetCaretRange(out _);

		#endregion
	}

	public class TextChangedEventArgs
	{
		/// <summary>
		/// This one shared instance, with Reset false, is used for every ordinary change. Reset()
		/// passes true.
		/// </summary>
		public static readonly TextChangedEventArgs Default = new TextChangedEventArgs(false);

		internal TextChangedEventArgs(bool reset)
		{
			Reset = reset;
		}

		public bool Reset { get; }
	}
}
