/*
 * Keeps the highlight tags shown for each block of a document and the view models built from them.
 * Each block's data sits in a concurrent map, and a lock-guarded list holds the same blocks in
 * document order. ApplyHighlightsAsync reconciles a block's existing tags with freshly analysed
 * ones: it removes the stale ones, creates and marks the new ones, sorts them into consistency,
 * style-guide or acronym groups, and raises events. The visible-tag set and an offset window
 * decide how VisibleTagAdded is raised. Block order is rebuilt lazily by EnsureOrdered, and stats
 * notifications are debounced.
 */
using MelmeFen.Highlights;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.Scores;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Tags;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelmeFen.HighlightsOverlay
{
	/// <summary>
	/// Tags point back here through TagParent and report their own removal through TagRemoved.
	/// </summary>
	public class HighlightTagCache : ITagParent, IHighlights
	{
		/// <summary>
		/// True only inside Clear, so that OnTagDisposed, which fires while each block is disposed,
		/// does not call Remove and change the tag lists being torn down.
		/// </summary>
		private bool _clearInProgress;
		private readonly bool _canScrollIntoView;
		private readonly bool _canGetDistanceBetweenRangeEndpoints;

		/// <summary>
		/// Cached result of the order check. It is set true after EnsureOrdered rebuilds the list
		/// or NeedToOrder finds it in order, and only Clear resets it.
		/// </summary>
		private bool _noNeedToOrder;

		/// <summary>
		/// Block data keyed by block. ApplyHighlightsAsync creates entries, and RemoveBlock,
		/// EnsureOrdered (on a failing block) and Clear remove them.
		/// </summary>
		private readonly ConcurrentDictionary<IDocumentRange, DocumentBlockData> _currentData = new ConcurrentDictionary<IDocumentRange, DocumentBlockData>();
		/// <summary>
		/// The same DocumentBlockData objects as _currentData, sorted by block start. EnsureOrdered
		/// swaps in a new instance, and every access here goes through _currentOrderedDataLock.
		/// </summary>
		private List<DocumentBlockData> _currentOrderedData = new List<DocumentBlockData>();
		private readonly ReaderWriterLockSlim _currentOrderedDataLock = new ReaderWriterLockSlim();

		/// <summary>
		/// Per-list consistency groups, keyed by the list their tags' blocks belong to.
		/// </summary>
		private readonly Dictionary<IDocumentList, DocumentListData> _currentListData = new Dictionary<IDocumentList, DocumentListData>();

		/// <summary>
		/// Keyed by the tag itself, so Contains is a key lookup. SetVisibility and Clear replace
		/// it, while OnTagRemoved removes from it in place.
		/// </summary>
		private TagCollection _currentVisibleRanges = new TagCollection();
		//NOTE: these track the inclusive range start/end index of visible tags, if set
		private int _endOfVisibleRanges = -1;
		private int _startOfVisibleRanges = -1;

		/// <summary>
		/// Acronym tags grouped by their full category string.
		/// </summary>
		private readonly Dictionary<string, AcronymGroup> _acronymGroups = new Dictionary<string, AcronymGroup>();
		private readonly StyleGuideTagGroups _styleGuideTagGroups = new StyleGuideTagGroups();
		/// <summary>
		/// Consistency groups that are not list-based, keyed by subcategory.
		/// </summary>
		private readonly Dictionary<string, ConsistencyCategory> _consistencyCategories = new Dictionary<string, ConsistencyCategory>();
		/// <summary>
		/// List consistency tags whose block has no list yet or has left its list. Their ranges
		/// stay hidden until UpdateListData places them again.
		/// </summary>
		private readonly List<ConsistencyTagViewModel> _pendingListConsistencyTags = new List<ConsistencyTagViewModel>();
		private readonly Debouncer _debounceTagsChange = new Debouncer();

		public event EventHandler<DocTagViewModel> TagAdded;
		public event EventHandler<TagAddedEventArgs> VisibleTagAdded;
		public event EventHandler<DocTagViewModel> VisibleTagRemoved;
		public event EventHandler<DocTagViewModel> VisibleTagChanged;
		public event EventHandler VisibleTagsUpdated;
		public event EventHandler VisibleTagsCleared;
		public event EventHandler<DocTagViewModel> VisibleTagStrongChanged;
		public event EventHandler VisibleTagStyleChanged;

		public event EventHandler<StatsChangedEventArgs> StatsChanged;

		/// <summary>
		/// The second flag picks the code path in StillExists (eager or lazy offset), EnsureOrdered
		/// (sort by GetStart or by CompareTo) and TagsAdded (window test or none).
		/// </summary>
		public HighlightTagCache(bool canScrollIntoView, bool canGetDistanceBetweenRangeEndpoints, IAnalysisContext analysisContext)
		{
			this._canScrollIntoView = canScrollIntoView;
			this._canGetDistanceBetweenRangeEndpoints = canGetDistanceBetweenRangeEndpoints;
			AnalysisContext = analysisContext;
		}

		/// <summary>
		/// Must run on the text task runner. Before matching, tags whose doc start lies after their
		/// doc end are dropped. The rest are sorted by start, then widest first, then by priority,
		/// so that the widest tag wins at a shared start. Returns only the view models created in
		/// this call; existing tags that are matched are kept and re-marked rather than returned.
		/// </summary>
		public async Task<List<DocTagViewModel>> ApplyHighlightsAsync(IDocumentRange block,
			IExtendedDocTag[] tags, string text, bool isListItem,
			Dictionary<string, ApiTextStat> textStats,
			Action<DocTagViewModel> clickHandler, IRealtimeApi api, bool realtime,
			bool preserveExistingHeavyTags = false,
			CancellationToken ct = default)
		{
			AnalysisContext.TextTaskRunner.VerifyAccess();

			// GetOrAdd creates the entry the first time a block is seen. IsNew makes sure it is
			// put into the ordered list only once.
			var existingData = _currentData.GetOrAdd(block, key => new DocumentBlockData(key));
			if (existingData.IsNew)
			{
				InsertOrdered(existingData);
				existingData.IsNew = false;
			}

			var tagsToAdd = new List<DocTagViewModel>();

			if (textStats != null)
				existingData.Stats = textStats;

			var textOffsetMap = await block.GetTextOffsetMapAsync(ct).WithUIContext();
			var paraReducedText = textOffsetMap.GetReducedText();

			// When the block's current text differs from the analysed text, the tags are either
			// trimmed or ignored. If the block text only extends the analysed text, tags are cut
			// at the analysed text's last space. For example, with "alpha beta ga" the last space
			// is at 10, so only tags with EndPos < 10 stay. Any other difference returns an empty
			// list and leaves the existing tags untouched.
			if (paraReducedText != text)
			{
				if (paraReducedText.StartsWith(text))
				{
					// text part ("...") got removed because it did not fit into pane,
					// therefore we remove tags pointing to removed chars
					var lastSpace = text.LastIndexOf(' ');
					if (lastSpace == -1)
						// this is the case for very long words - Refer to remark about "...",
						// "very long words" => in paraReducedText, whole text is replaced by "..."
						return tagsToAdd;
					tags = tags.Where(x => x.EndPos < lastSpace)
						.ToArray();
				}
				else
				{
					// mismatch
					return tagsToAdd;
				}
			}

			//DSUAIT-231 / PA-14329, DSUAIT-356 - Ensure tags are correctly ordered to ensure start (and end) default to the widest tag.
			tags = tags
				.Where(x => x.StartPosInDoc <= x.EndPosInDoc)
				.OrderBy(x => x.StartPos)
				.ThenByDescending(x => x.EndPos - x.StartPos)
				.ThenByDescending(x => x, TagUtils.TagPriorityComparer)
				.ToArray();

			// Collision removal and overlap levels apply only to realtime results.
			if (realtime)
			{
				// remove tags which collide with paragraph boundaries
				tags = TagUtils.RemoveCollidedTags(tags, true);

				// Possibly set new overlapping level for each tag based on their location in text
				tags = TagUtils.UpdateOverlappingLevels(tags);
			}

			// process revisions - they can adjust tag positions
			AdjustTagsForRevisions(textOffsetMap, tags);

			//  add new tags, remove old non-matching tags
			var matchedTags = new List<IExtendedDocTag>();

			var removed = 0;

			// Walks backwards because Remove deletes entries from existingData.Tags during the
			// loop.
			for (var i = existingData.Tags.Count - 1; i >= 0; i--)
			{
				var existingRange = existingData.Tags[i];

				// When asked, existing "grammarheavy" tags are neither checked nor removed.
				if (preserveExistingHeavyTags && existingRange.Tag.Report == "grammarheavy")
					continue;

				// An existing tag with no match in the incoming set is unmarked and removed, which
				// raises removal events. A matched one is re-marked, and its incoming tag is
				// recorded so no second view model is built for it.
				if (!StillExists(existingRange, tags, paraReducedText, textOffsetMap, out var matchedTag))
				{
					existingRange.Range?.UnMark();
					Remove(existingRange);
					removed++;
					continue;
				}

				// mark matched tags as processed
				matchedTags.Add(matchedTag);

				existingRange.Range?.Mark();
			}

			// Incoming tags left unmatched become new view models.
			foreach (var tag in tags.Except(matchedTags))
			{
				//If this is a list consistency tag and we aren't, then don't add it.  (Tags are incorrectly applied randomly in Joint Texts)
				if (tag.Report == "allconsistency")
				{
					if (!isListItem && (tag.Subcategory?.StartsWith("ListItem", StringComparison.OrdinalIgnoreCase) ?? false))
						continue;
				}

				IOfficeRange range = null;

				try
				{
					// A disposed block gives no range, and the tag is then skipped.
					range = block.GetRange(tag.StartPosInDoc, tag.EndPosInDoc, realtime ? tag.RealtimeColor : tag.Color, tag.Text);
				}
				catch (ObjectDisposedException) { }

				if (range != null)
				{
					// Invisible tags are kept without an underline and are not marked below.
					if (tag.Invisible)
					{
						range.UnderlineStyle = RangeUnderlineStyle.None;
						range.UnderlineColor = Color.FromArgb(0x66, 0xB0, 0xB0, 0xB0);
					}

					DocTagViewModel cachedTag;

					// The view model type chosen here decides which group OnTagAdded routes the
					// tag into.
					if (tag.Report == "allconsistency")
						cachedTag = new ConsistencyTagViewModel(tag, range, _canScrollIntoView, clickHandler, block, AnalysisContext);
					else if (TagUtils.IsStyleGuideTag(tag))
						cachedTag = new StyleGuideTagViewModel(tag, range, _canScrollIntoView, clickHandler, block, AnalysisContext);
					else
						cachedTag = new DocTagViewModel(tag, range, _canScrollIntoView, clickHandler, block, AnalysisContext);

					if (!cachedTag.Tag.Invisible)
						range.Mark();

					tagsToAdd.Add(cachedTag);
					// The parent link and the Disposed handler let a tag remove itself from this
					// cache later.
					cachedTag.TagParent = this;
					existingData.AddTag(cachedTag);

					cachedTag.Disposed += OnTagDisposed;
					OnTagAdded(cachedTag);

					// Yields to the runner between tags. On cancellation no further tags are
					// added, but those already added stay, and the exception is thrown only after
					// the events and the sort below.
					await AnalysisContext.TextTaskRunner.Yield();
					if (ct.IsCancellationRequested)
						break;
				}
			}

			// A tag may be disposed during a yield, and its Disposed handler has then already
			// removed it, so only live tags get subscriptions and visibility events.
			TagsAdded(tagsToAdd.Where(x => !x.IsDisposed).ToArray());

			// Keeps each block's tags sorted by start, then end, for readers of Tags.
			existingData.SetTags(existingData.Tags
				.OrderBy(x => x.StartPos)
				.ThenBy(x => x.EndPos)
				.ToList());

			RaiseStatsChangedDebounced();

			ct.ThrowIfCancellationRequested();

			return tagsToAdd;
		}

		/// <summary>
		/// Serialises the insert with the readers of the ordered list.
		/// </summary>
		private void InsertOrdered(DocumentBlockData existingData)
		{
			_currentOrderedDataLock.EnterWriteLock();
			try
			{
				InsertOrderedCore(existingData);
			}
			finally
			{
				_currentOrderedDataLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Appends when the block starts after the last entry; otherwise inserts it before the
		/// first block that starts after it. For example, starts [10, 40, 70] plus a new block at
		/// 50 gives index 2, so the list becomes [10, 40, 50, 70]. A block with an equal start goes
		/// after the existing ones.
		/// </summary>
		protected virtual void InsertOrderedCore(DocumentBlockData existingData)
		{
			if (_currentOrderedData.Any() && existingData.Block.CompareStart(_currentOrderedData[_currentOrderedData.Count - 1].Block) > 0)
			{
				_currentOrderedData.Add(existingData);
				return;
			}

			var index = _currentOrderedData.FindIndex(x => x.Block.CompareStart(existingData.Block) > 0);

			if (index == -1)
			{
				_currentOrderedData.Add(existingData);
			}
			else
			{
				_currentOrderedData.Insert(index, existingData);
			}
		}

		/// <summary>
		/// Converts each tag's start and end from reduced-text positions to offsets in the full
		/// string, mapped separately, so that revision text is taken into account.
		/// </summary>
		private void AdjustTagsForRevisions(ITextOffsetMap textOffsetMap, IExtendedDocTag[] tags)
		{
			foreach (var tag in tags)
				tag.AdjustPosition(textOffsetMap.GetOffsetInFullStringForStart(tag.StartPos), textOffsetMap.GetOffsetInFullStringForEnd(tag.EndPos));
		}

		/// <summary>
		/// An existing tag matches when text, category and subcategory are equal, it is not
		/// ignored, and its range's paragraph-relative start equals the incoming StartPosInDoc. A
		/// missing range yields -1. One branch reads the offset once up front; the other reads it
		/// lazily, only after a content match.
		/// </summary>
		private bool StillExists(DocTagViewModel existingRange, IExtendedDocTag[] tags, string paraReducedText, ITextOffsetMap paraTextOffsetMap, out IExtendedDocTag tag)
		{
			bool IsEqual(IExtendedDocTag x)
			{
				return existingRange.Text == x.Text
					&& existingRange.Category == x.Category
					&& existingRange.Subcategory == x.Subcategory
					&& !existingRange.IsIgnored;
			}

			//NOTE: Ensure GetStart is called before the potentially expensive X3 * tags.length loop.
			//      Otherwise, when the mark is disposed (and so GetStart fails) - we still spend forever looping tags.

			if (_canGetDistanceBetweenRangeEndpoints)
			{
				var offsetOfThisMark = existingRange.Range?.GetStartRelativeToParagraph(paraReducedText, paraTextOffsetMap) ?? -1;

				foreach (var x in tags)
				{
					if (x.StartPosInDoc == offsetOfThisMark && IsEqual(x))
					{
						tag = x;
						return true;
					}
				}
			}
			else
			{
				//NOTE: we want to avoid repeatedly asking Office for the same (and expensive) thing, so we do it ONLY once and when we need it.
				var offsetOfThisMark = new Lazy<int>(() => existingRange.Range?.GetStartRelativeToParagraph(paraReducedText, paraTextOffsetMap) ?? -1, false);

				foreach (var x in tags)
				{
					if (IsEqual(x) && x.StartPosInDoc == offsetOfThisMark.Value)
					{
						tag = x;
						return true;
					}
				}
			}

			tag = null;
			return false;
		}

		/// <summary>
		/// Snapshot copy of all tags taken without EnsureOrdered, so block order is whatever the
		/// ordered list currently holds.
		/// </summary>
		public IReadOnlyList<DocTagViewModel> GetCurrentTagsUnordered()
		{
			_currentOrderedDataLock.EnterReadLock();
			try
			{
				return new System.Collections.ObjectModel.ReadOnlyCollection<DocTagViewModel>(_currentOrderedData.SelectMany(x => x.Tags).ToList());
			}
			finally
			{
				_currentOrderedDataLock.ExitReadLock();
			}
		}

		/// <summary>
		/// Same snapshot as GetCurrentTagsUnordered, but the block order is rebuilt first when
		/// needed.
		/// </summary>
		public IReadOnlyList<DocTagViewModel> GetCurrentRanges()
		{
			EnsureOrdered();
			_currentOrderedDataLock.EnterReadLock();
			try
			{
				return new System.Collections.ObjectModel.ReadOnlyCollection<DocTagViewModel>(_currentOrderedData.SelectMany(x => x.Tags).ToList());
			}
			finally
			{
				_currentOrderedDataLock.ExitReadLock();
			}
		}

		/// <summary>
		/// Wraps a copy of the block list, so later inserts or reorders do not change the returned
		/// array.
		/// </summary>
		public VirtualTagArray GetCurrentRangesArray()
		{
			EnsureOrdered();
			_currentOrderedDataLock.EnterReadLock();
			try
			{
				return new VirtualTagArray(_currentOrderedData.ToList());
			}
			finally
			{
				_currentOrderedDataLock.ExitReadLock();
			}
		}

		/// <summary>
		/// Returns the collection that is current at the time of the call.
		/// </summary>
		public IReadOnlyList<DocTagViewModel> CurrentVisibleTags => _currentVisibleRanges;

		/// <summary>
		/// Hooks up events for the given tags and raises VisibleTagAdded for those
		/// that fall into the visible range
		/// </summary>
		/// <param name="tags"></param>
		private void TagsAdded(DocTagViewModel[] tags)
		{
			foreach (var tag in tags)
			{
				tag.Range.MarkedStrongChanged += HandleMarkedStrongChanged;
				tag.Range.StyleChanged += HandleStyleChanged;
				tag.VisibilityChanged += HandleTagVisibilityChanged;
			}

			// With no window set (both ends -1), every tag is reported with true. With a window
			// and position support, a tag is reported with false only if its start or end lies
			// inside the inclusive window. For example, with window 100..200, a tag at 90..110 is
			// reported, while one at 50..300 is not. Without position support every tag is
			// reported with true.
			foreach (var tag in tags)
			{
				if (_startOfVisibleRanges != -1 || _endOfVisibleRanges != -1)
				{
					if (_canGetDistanceBetweenRangeEndpoints)
					{
						var pos = tag.Range.GetStart();

						if (pos >= _startOfVisibleRanges && pos <= _endOfVisibleRanges)
						{
							VisibleTagAdded?.Invoke(this, new TagAddedEventArgs(tag, false));
						}
						else
						{
							var end = tag.Range.GetEnd();

							if (end >= _startOfVisibleRanges && end <= _endOfVisibleRanges)
								VisibleTagAdded?.Invoke(this, new TagAddedEventArgs(tag, false));
						}
					}
					else
					{
						VisibleTagAdded?.Invoke(this, new TagAddedEventArgs(tag, true));
					}
				}
				else
				{
					VisibleTagAdded?.Invoke(this, new TagAddedEventArgs(tag, true));
				}
			}
		}

		/// <summary>
		/// Forwards a tag's own visibility change as VisibleTagChanged.
		/// </summary>
		private void HandleTagVisibilityChanged(object sender, EventArgs e)
		{
			var tag = (DocTagViewModel)sender;

			VisibleTagChanged?.Invoke(this, tag);
		}

		private void HandleMarkedStrongChanged(object sender, EventArgs e)
		{
			// The sender is a range, so every block is scanned for the tag owning it. If none is
			// found, the event carries null.
			var tagToTest = _currentData.SelectMany(x => x.Value.Tags).FirstOrDefault(x => x.Range == sender || x == sender);

			VisibleTagStrongChanged?.Invoke(this, tagToTest);
		}

		private void HandleStyleChanged(object sender, EventArgs e)
		{
			VisibleTagStyleChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Finds the owning block by scanning all blocks. A tag that is already gone returns early,
		/// so a second Remove for the same tag raises no further events.
		/// </summary>
		public void Remove(DocTagViewModel tag)
		{
			var block = _currentData.FirstOrDefault(x => x.Value.Tags.Contains(tag));

			if (block.Value != null)
				block.Value.RemoveTag(tag);
			else
				return;

			OnTagRemoved(tag);

			VisibleTagRemoved?.Invoke(this, tag);
			VisibleTagsUpdated?.Invoke(this, null);

			RaiseStatsChangedDebounced();
		}

		/// <summary>
		/// Drops tags that are null or whose range no longer resolves. It raises no events and does
		/// not touch the groups.
		/// </summary>
		public void Clean()
		{
			foreach (var data in _currentData)
			{
				for (var i = data.Value.Tags.Count - 1; i >= 0; i--)
				{
					if (data.Value.Tags[i]?.Range.GetRange() == null)
						data.Value.RemoveTagAt(i);
				}
			}
		}

		/// <summary>
		/// First, consistency tags whose list is disposed or whose block has left that list are
		/// moved to the pending set and hidden. Empty categories and disposed lists are then
		/// dropped. Finally, each pending tag whose block is still cached is made visible and
		/// placed again, and one whose block still has no list goes back to pending.
		/// </summary>
		public void UpdateListData()
		{
			var currentLists = _currentListData.Values.ToArray(); //NOTE: dictionary gets modified mid-enumeration

			foreach (var listData in currentLists)
			{
				var list = listData.List;

				foreach (var consistencyGroupPair in listData.ConsistencyCategories.ToArray())
				{
					var consistencyGroup = consistencyGroupPair.Value;

					foreach (var tag in consistencyGroup.Tags.ToArray())
					{
						if (list.IsDisposed || tag.Block.List != list)
						{
							consistencyGroup.Remove(tag);
							AddToPendingListConsistencyTags(tag);
						}
					}

					if (consistencyGroup.IsEmpty)
						listData.ConsistencyCategories.Remove(consistencyGroupPair.Key);
				}

				if (list.IsDisposed)
				{
					_currentListData.Remove(list);
				}
			}

			foreach (var tag in _pendingListConsistencyTags.ToArray())
			{
				_pendingListConsistencyTags.Remove(tag);

				if (_currentData.ContainsKey(tag.Block))
				{
					tag.Range.SetInvisible(false);
					OnListConsistencyTagAdded(tag);
				}
			}
		}

		/// <summary>
		/// Returns the range of the first visible tag met while walking the blocks in dictionary
		/// order, which is not necessarily document order, or null.
		/// </summary>
		public IOfficeRange GetKnownVisibleItem()
		{
			foreach (var item in _currentData)
			{
				var t = item.Value.Tags.FirstOrDefault(x => _currentVisibleRanges.Contains(x)); //NOTE: current visible tags are quick ref copies of actual.

				if (t != null)
					return t.Range;
			}

			return null;
		}

		/// <summary>
		/// Keeps the current offset window.
		/// </summary>
		public void SetVisibility(IEnumerable<DocTagViewModel> visibleRanges)
		{
			SetVisibility(visibleRanges, _startOfVisibleRanges, _endOfVisibleRanges);
		}

		/// <summary>
		/// Sets IsVisibleOnScreen on every cached tag, then stores the window and raises
		/// VisibleTagsUpdated. A duplicate tag in visibleRanges makes the keyed collection throw.
		/// </summary>
		public void SetVisibility(IEnumerable<DocTagViewModel> visibleRanges, int startOfVisibleRanges, int endOfVisibleRanges)
		{
			_currentVisibleRanges = new TagCollection(visibleRanges);

			var allTags = _currentData.SelectMany(x => x.Value.Tags);

			foreach (var tag in allTags)
				tag.Range.IsVisibleOnScreen = _currentVisibleRanges.Contains(tag);

			_startOfVisibleRanges = startOfVisibleRanges;
			_endOfVisibleRanges = endOfVisibleRanges;

			VisibleTagsUpdated?.Invoke(this, null);
		}

		/// <summary>
		/// Hit test on visible tags: among those whose screen rectangles contain the point and that
		/// should be visible, it returns the range of the first one by precedence, or null.
		/// </summary>
		public IOfficeRange GetRangeFromScreenPosition(Point scaledPoint)
		{
			var rangeToDelete = _currentVisibleRanges
				.Where(r => r.Range?.Positions != null && r.Range.Positions.Any(y => y.Position.Contains(scaledPoint.X, scaledPoint.Y)) && r.Range.ShouldBeVisible())
				.OrderByPrecedence()
				.FirstOrDefault();

			return rangeToDelete?.Range;
		}

		/// <summary>
		/// Clears tags.
		/// </summary>
		public void Clear()
		{
			// The finally block resets the flag even if disposing a block throws.
			_clearInProgress = true;

			try
			{
				foreach (var data in _currentData)
				{
					data.Value.Dispose();
				}

				_currentData.Clear();

				_currentOrderedDataLock.EnterWriteLock();
				try
				{
					_currentOrderedData.Clear();
				}
				finally
				{
					_currentOrderedDataLock.ExitWriteLock();
				}

				_noNeedToOrder = false;

				_currentListData.Clear();
				_acronymGroups.Clear();
				_styleGuideTagGroups.Clear();
				_consistencyCategories.Clear();
				_pendingListConsistencyTags.Clear();
				_currentVisibleRanges = new TagCollection();
			}
			finally
			{
				_clearInProgress = false;
			}

			// Events fire only after every structure is empty. Stats are raised at once on a pool
			// thread rather than debounced.
			VisibleTagsCleared?.Invoke(this, EventArgs.Empty);
			var _ = Task.Run(RaiseStatsChanged);
		}

		/// <summary>
		/// Returns whether any block holds a tag; an exception while enumerating yields false.
		/// </summary>
		public bool HasTags(int timeoutMilliseconds)
		{
			try
			{
				return _currentData.Any(x => x.Value.Tags.Any());
			}
			catch //we need to make this non throwing
			{ }

			return false;
		}

		/// <summary>
		/// Only stores the window; unlike SetVisibility, it neither updates the tag flags nor
		/// raises an event.
		/// </summary>
		public void SetVisibilityRange((int startTextOffset, int endTextOffset) visibleScreenRange)
		{
			_startOfVisibleRanges = visibleScreenRange.startTextOffset;
			_endOfVisibleRanges = visibleScreenRange.endTextOffset;
		}

		/// <summary>
		/// Rebuilds the ordered list from _currentData. With position support, blocks are sorted by
		/// their GetStart value, and a block whose GetStart throws is dropped from the cache.
		/// Otherwise they are sorted through DocumentBlockData.CompareTo.
		/// </summary>
		public void EnsureOrdered()
		{
			if (!NeedToOrder())
				return;

			_currentOrderedDataLock.EnterWriteLock();
			try
			{
				if (_canGetDistanceBetweenRangeEndpoints)
				{
					var offsets = new List<Tuple<DocumentBlockData, int>>();

					foreach (var x in _currentData.ToArray())
					{
						try
						{
							offsets.Add(new Tuple<DocumentBlockData, int>(x.Value, x.Value.Block.GetStart()));
						}
						catch
						{
							_currentData.TryRemove(x.Key, out var _);
						}
					}

					_currentOrderedData = offsets
						.OrderBy(x => x.Item2)
						.Select(x => x.Item1)
						.ToList(); //NOTE: this is a big hot spot. We're iterating over every paragraph in the entire document when we just need to check blocks affected by a change.
				}
				else
				{
					var data = new List<DocumentBlockData>();

					foreach (var x in _currentData.ToArray())
					{
						try
						{
							data.Add(x.Value);
						}
						catch
						{
							_currentData.TryRemove(x.Key, out var _);
						}
					}

					_currentOrderedData = data
						.OrderBy(x => x)
						.ToList(); //NOTE: this is a big hot spot. We're iterating over every paragraph in the entire document when we just need to check blocks affected by a change.
				}

				_noNeedToOrder = true;
			}
			finally
			{
				_currentOrderedDataLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Reports true when the list is null, its count differs from the map, a listed block is no
		/// longer in the map, two neighbours are inverted, or a comparison throws. For example,
		/// starts [10, 5] with matching counts give true. A passing check is cached in
		/// _noNeedToOrder.
		/// </summary>
		private bool NeedToOrder()
		{
			//NOTE: quick check to see if we already know if we have ordered anything.
			if (_noNeedToOrder)
				return false;

			//NOTE: this method itself doesn't need to be locked, but it only makes sense if the EnsureOrdered is locked otherwise it would recalculate.
			DocumentBlockData previousItem = null;

			_currentOrderedDataLock.EnterReadLock();
			try
			{
				//Count is the cheapest.
				if (_currentOrderedData == null || _currentOrderedData.Count != _currentData.Count)
					return true;

				//If they aren't the same, we do need to order them.
				foreach (var x in _currentOrderedData)
				{
					try
					{
						if (!_currentData.ContainsKey(x.Block))
							return true;

						//If any are out of order, we do need to order them.
						if (previousItem != null && previousItem.Block.CompareStart(x.Block) > 0)
							return true;

						previousItem = x;
					}
					catch
					{
						//If we do have an error, we do need to order them - how else can we fix corruption to the list?
						return true;
					}
				}
			}
			finally
			{
				_currentOrderedDataLock.ExitReadLock();
			}

			_noNeedToOrder = true;
			return false;
		}

		/// <summary>
		/// Checks neighbours with CompareTo; a null or short list counts as sorted.
		/// </summary>
		private bool AreBlocksSorted()
		{
			if (_currentOrderedData != null)
				for (int i = 1, count = _currentOrderedData.Count; i < count; i += 1)
					if (_currentOrderedData[i - 1].CompareTo(_currentOrderedData[i]) > 0)
						return false;

			return true;
		}

		#region ITagParent implementation

		/// <summary>
		/// Only DocTagViewModel tags are removed; other tag types are ignored.
		/// </summary>
		public void TagRemoved(ITag tag)
		{
			if (tag is DocTagViewModel dtvm)
			{
				Remove(dtvm);
			}
		}

		#endregion

		private void RaiseStatsChanged()
		{
			StatsChanged?.Invoke(this, StatsChangedEventArgs.Empty);
		}

		/// <summary>
		/// StatsChangedPending stays true from the first call until the debounced callback, set to
		/// 1000 ms, raises StatsChanged.
		/// </summary>
		private void RaiseStatsChangedDebounced()
		{
			StatsChangedPending = true;
			_debounceTagsChange.Debounce(1000, _ =>
			{
				StatsChangedPending = false;
				RaiseStatsChanged();
			});
		}

		/// <summary>
		/// Lets callers tell that a stats notification is still to come.
		/// </summary>
		public bool StatsChangedPending { get; private set; }

		public IAnalysisContext AnalysisContext { get; }

		/// <summary>
		/// Gives subclasses the live list, not a copy, without taking the lock.
		/// </summary>
		protected List<DocumentBlockData> CurrentOrderedData => _currentOrderedData;

		/// <summary>
		/// Merges the stats of each block in the ordered list's current order, without reordering
		/// first. Blocks without stats are skipped.
		/// </summary>
		public ApiTextStats GetTextStats()
		{
			var result = new ApiTextStats();

			_currentOrderedDataLock.EnterReadLock();
			try
			{
				foreach (var block in _currentOrderedData)
				{
					var stats = block.Stats;

					if (stats != null)
					{
						result.ForDocument.Merge(stats.Values);

						result.ByParagraph.Add(stats);
					}
				}
			}
			finally
			{
				_currentOrderedDataLock.ExitReadLock();
			}

			return result;
		}

		/// <summary>
		/// Removes the block from both structures and raises removal events for each of its tags.
		/// Its tags are neither unmarked nor disposed here.
		/// </summary>
		public void RemoveBlock(IDocumentBlock block)
		{
			if (_currentData.TryRemove(block, out var value))
			{
				_currentOrderedDataLock.EnterWriteLock();
				try
				{
					_currentOrderedData.Remove(value);
				}
				finally
				{
					_currentOrderedDataLock.ExitWriteLock();
				}

				RaiseStatsChangedDebounced();

				foreach (var tag in value.Tags)
				{
					OnTagRemoved(tag);
					VisibleTagRemoved?.Invoke(this, tag);
				}

				VisibleTagsUpdated?.Invoke(this, null);
			}
		}

		#region Data Structure Managers

		/// <summary>
		/// Called when a tag is added to the cache.
		/// </summary>
		private void OnTagAdded(DocTagViewModel tag)
		{
			// Consistency tags go to consistency handling, style-guide tags to their groups, and
			// tags with an "acronym_realtime_" category to a group per category. All other tags
			// only raise TagAdded.
			if (tag is ConsistencyTagViewModel ctvm)
				OnConsistencyTagAdded(ctvm);
			else
			{
				if (tag is StyleGuideTagViewModel guideTag)
					_styleGuideTagGroups.AddTag(guideTag);
				else if (IsAcronymTag(tag))
					GetOrCreateGroup(_acronymGroups, tag.Category).Add(tag);
			}

			TagAdded?.Invoke(this, tag);
		}

		/// <summary>
		/// Called when a tag is removed from the cache.
		/// </summary>
		private void OnTagRemoved(DocTagViewModel tag)
		{
			// Taken out of the visible set first, whatever the tag's type.
			_currentVisibleRanges.Remove(tag);

			if (tag is ConsistencyTagViewModel ctvm)
				OnConsistencyTagRemoved(ctvm);
			else
			{
				if (tag is StyleGuideTagViewModel guideTag)
					_styleGuideTagGroups.RemoveTag(guideTag);
				else if (IsAcronymTag(tag))
				{
					var category = tag.Category;

					if (_acronymGroups.TryGetValue(category, out var group))
					{
						group.Remove(tag);
						// Empty groups are dropped, so the dictionary holds only non-empty groups.
						if (group.IsEmpty)
							_acronymGroups.Remove(category);
					}
				}
			}
		}

		/// <summary>
		/// Ignored during Clear; otherwise a disposed tag is removed like any other.
		/// </summary>
		private void OnTagDisposed(object sender, EventArgs e)
		{
			if (_clearInProgress)
				return;

			var existingTag = (DocTagViewModel)sender;
			Remove(existingTag);
		}

		/// <summary>
		/// Subcategories starting with "ListItem" are grouped per list; all other subcategories are
		/// grouped document-wide.
		/// </summary>
		private void OnConsistencyTagAdded(ConsistencyTagViewModel tag)
		{
			if (IsListConsistencyTag(tag))
				OnListConsistencyTagAdded(tag);
			else
				GetOrCreateGroup(_consistencyCategories, tag.Subcategory).Add(tag);
		}

		/// <summary>
		/// A block without a list sends the tag to the hidden pending set. "ListItemEndPunctuation"
		/// gets its own category type, and the factory runs only when this list has no group for
		/// the subcategory yet.
		/// </summary>
		private void OnListConsistencyTagAdded(ConsistencyTagViewModel tag)
		{
			var list = tag.Block.List;

			if (list != null)
			{
				if (!_currentListData.TryGetValue(list, out var listData))
				{
					listData = new DocumentListData(list);
					_currentListData.Add(list, listData);
				}

				GetOrCreateGroup(listData.ConsistencyCategories, tag.Subcategory, subcategory =>
					subcategory == "ListItemEndPunctuation" ?
					new ListItemEndPunctuationCategory(list) :
					(ListConsistencyCategory)new ListConsistencyCategory(list)
				).Add(tag);
			}
			else
			{
				AddToPendingListConsistencyTags(tag);
			}
		}

		/// <summary>
		/// The group is taken from the tag itself. When it empties, it is removed by subcategory
		/// from the per-list or the document-wide dictionary, whichever type it is.
		/// </summary>
		private void OnConsistencyTagRemoved(ConsistencyTagViewModel tag)
		{
			if (IsListConsistencyTag(tag))
				_pendingListConsistencyTags.Remove(tag);

			var group = tag.Group;
			if (group != null)
			{
				group.Remove(tag);
				if (group.IsEmpty)
				{
					var key = tag.Subcategory;

					if (group is ListConsistencyCategory lcc)
					{
						if (_currentListData.TryGetValue(lcc.List, out var listData))
							listData.ConsistencyCategories.Remove(key);
					}
					else
					{
						_consistencyCategories.Remove(key);
					}
				}
			}
		}

		/// <summary>
		/// Tags without a range are not kept as pending.
		/// </summary>
		private void AddToPendingListConsistencyTags(ConsistencyTagViewModel tag)
		{
			if (tag.Range != null)
			{
				tag.Range.SetInvisible(true); //NOTE: marks will be made visible when the list is eventually created.
				_pendingListConsistencyTags.Add(tag);
			}
		}

		private static bool IsListConsistencyTag(ConsistencyTagViewModel tag)
		{
			return tag.Subcategory?.StartsWith("ListItem", StringComparison.OrdinalIgnoreCase) ?? false;
		}

		private static bool IsAcronymTag(DocTagViewModel tag)
		{
			return tag.Category?.StartsWith("acronym_realtime_", StringComparison.OrdinalIgnoreCase) ?? false;
		}

		/// <summary>
		/// Needs a parameterless constructor; delegates to the factory overload.
		/// </summary>
		private static TGroup GetOrCreateGroup<TGroup>(Dictionary<string, TGroup> groups, string key) where TGroup : new()
		{
			return GetOrCreateGroup(groups, key, _ => new TGroup());
		}

		/// <summary>
		/// Calls the factory only for a missing key and stores the result.
		/// </summary>
		private static TGroup GetOrCreateGroup<TGroup>(Dictionary<string, TGroup> groups, string key, Func<string, TGroup> groupFactory)
		{
			if (!groups.TryGetValue(key, out var member))
			{
				member = groupFactory(key);
				groups[key] = member;
			}

			return member;
		}

		/// <summary>
		/// Holds one block's tags, stats and the block range. Instances compare by block start, and
		/// a null other sorts first.
		/// </summary>
		public class DocumentBlockData : IDisposable, IComparable<DocumentBlockData>
		{
			private List<DocTagViewModel> _tags = new List<DocTagViewModel>();

			public DocumentBlockData(IDocumentRange block)
			{
				Block = block;
				IsNew = true;
			}

			public bool IsNew { get; set; }

			public bool IsFrozen { get; private set; }

			public IReadOnlyList<DocTagViewModel> Tags => _tags;

			public Dictionary<string, ApiTextStat> Stats { get; set; }

			public IDocumentRange Block { get; set; }

			/// <summary>
			/// Swaps in a new list instance, so a Tags reference taken earlier still sees the old
			/// list.
			/// </summary>
			public void SetTags(List<DocTagViewModel> tags)
			{
				_tags = tags ?? throw new ArgumentNullException(nameof(tags));
			}

			public void AddTag(DocTagViewModel tag)
			{
				_tags.Add(tag);
			}

			public bool RemoveTag(DocTagViewModel tag)
			{
				return _tags.Remove(tag);
			}

			public void RemoveTagAt(int index)
			{
				_tags.RemoveAt(index);
			}

			public int CompareTo(DocumentBlockData other)
			{
				if (other == null)
					return 1;

				return Block.CompareStart(other.Block);
			}

			/// <summary>
			/// Reverse order keeps indices valid even if a tag's disposal removes it from this list
			/// through Remove.
			/// </summary>
			public void Dispose()
			{
				for (var i = _tags.Count - 1; i >= 0; i--)
				{
					var tag = _tags[i];

					tag.Range?.UnMark();

					tag.Dispose();
				}

				_tags.Clear();
			}

			/// <summary>
			/// The Conditional attribute removes calls to these outside DEBUG builds, so IsFrozen
			/// stays false there.
			/// </summary>
			[Conditional("DEBUG")]
			public void Freeze() => IsFrozen = true;

			[Conditional("DEBUG")]
			public void Unfreeze() => IsFrozen = false;

			[Conditional("DEBUG")]
			private void VerifyMutable()
			{
				if (IsFrozen)
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Holds one list and its consistency groups, keyed by subcategory.
		/// </summary>
		public class DocumentListData
		{
			public DocumentListData(IDocumentList list)
			{
				List = list;
			}

			public IDocumentList List { get; }
			public Dictionary<string, ListConsistencyCategory> ConsistencyCategories { get; } = new Dictionary<string, ListConsistencyCategory>();
		}

		/// <summary>
		/// A KeyedCollection whose key is the item itself, so Contains and Remove work by tag
		/// identity, and adding the same tag twice throws.
		/// </summary>
		private class TagCollection : System.Collections.ObjectModel.KeyedCollection<DocTagViewModel, DocTagViewModel>
		{
			public TagCollection()
			{
			}

			public TagCollection(IEnumerable<DocTagViewModel> collection)
			{
				foreach (var item in collection)
					Add(item);
			}

			protected override DocTagViewModel GetKeyForItem(DocTagViewModel item)
			{
				return item;
			}
		}

		#endregion
	}
}
