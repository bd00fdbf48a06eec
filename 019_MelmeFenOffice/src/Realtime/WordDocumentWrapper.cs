/*
 * Keeps an in-memory block model (WordVirtualDocument) in step with the paragraphs of a Word
 * document, or of an Outlook message body, and reports changed blocks through OnBlockChanged.
 * Start creates a timer job that checks the document: it walks every paragraph through
 * UpdateParagraph, raises Medium-priority changes, then rebuilds list groupings with
 * GetAllListsAsync. Ranges queued through AddQueuedChange are drained by
 * ProcessQueuedChangesAsync, which goes through SetBlockChangedAsync and raises Critical-priority
 * changes. Window view changes are debounced, marshalled to the task runner and reported through
 * VisibleBlocksChanged. In Outlook, paragraphs at or past the original-message start are skipped.
 * ProcessQueuedChangesAsync does nothing until Start has run, and Stop clears the model so the
 * next Start rebuilds it.
 */
using ManagedOffice;
using PRITENOTextObjectModel;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office.Realtime;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Win32;
using Windows.Win32.Foundation;
using ManagedListFormat = ManagedOffice.ManagedListFormat;
using ManagedRange = ManagedOffice.ManagedRange;
using CalnoVex;

namespace MelmeFen.Realtime
{
    /// <summary>
    /// Derives from ObservableObject so that IsDocumentEmpty can raise property-change
    /// notifications through Set.
    /// </summary>
    public class WordDocumentWrapper : GalaSoft.MvvmLight.ObservableObject, IEditorWrapper
    {
        /// <summary>
        /// Block model indexed both by Word ParaID and by character position; UpdateParagraph
        /// consults it before creating new blocks.
        /// </summary>
        private WordVirtualDocument _vDoc;
        private ManagedDocument _document;
        private ManagedParagraphs _paragraphs;
        /// <summary>
        /// Created by Start; disposed and nulled by Stop, by Dispose, or by WindowActive once the
        /// Word window has gone away.
        /// </summary>
        private DispatcherTimerJob _doubleChecker;
        private Delayer _doubleCheckerDelayer;
        /// <summary>
        /// A non-null value marks the wrapper as started: Start returns early while it is set, and
        /// Stop resets it to null so that Start can run again.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Set by Stop so that SetBlockChangedAsync becomes a no-op for any queued work that is
        /// still running.
        /// </summary>
        private bool _stopped;
        private readonly BaseNativeWindow _window;
        private HashSet<string> _headingStyles;
        private bool _firstTime = true;
        private bool _isDocumentEmpty;
        /// <summary>
        /// Enables the original-message cutoff and turns off revision sampling in the timer job.
        /// </summary>
        private readonly bool _isOutlook;
        private readonly Debouncer _viewChangeDebouncer = new Debouncer();
        private bool _disposed;
        private readonly string _documentName;
        /// <summary>
        /// Only one of these two caches is used, depending on the Office version; null means "not
        /// sampled yet" and forces the first pass to sample regardless of focus.
        /// </summary>
        private int? _previousRevisionsCount;
        private bool? _previousHasRevisions;

        public WordDocumentWrapper(ManagedDocument document, BaseNativeWindow window, bool isOutlook = false)
        {
            _vDoc = new WordVirtualDocument();
            // Removed blocks are reported as Low-priority deletions, and any change in block count
            // refreshes IsDocumentEmpty.
            _vDoc.BlockRemoved += BlockRemoved;
            _vDoc.BlocksChanged += BlocksChanged;

            // A null window throws here, after the handlers on _vDoc have already been attached.
            _window = window ?? throw new ArgumentNullException(nameof(window));
            _window.ViewChanged += OnViewChanged;

            _isOutlook = isOutlook;
            _document = document;
            // Read once, because the name is passed to the timer job as its label when Start runs.
            _documentName = document.FullName;
            _paragraphs = document.Paragraphs;
            _doubleCheckerDelayer = new Delayer();

            // The styles collection is released right after the heading style names are cached;
            // GetParagraphFormatting reads that cache later.
            using (ManagedStyles styles = document.Styles)
            {
                SetStyleNames(styles);
            }

            using (var range = document.Content)
            {
                // Initial emptiness is judged from the content range. A new document holding only
                // its final paragraph mark has End = 1, so it counts as empty. Later,
                // BlocksChanged keeps the value in step with the block count.
                _isDocumentEmpty = range.End <= 1;
            }
        }

        public bool IsDocumentEmpty
        {
            get => _isDocumentEmpty;
            // MvvmLight's Set raises PropertyChanged only when the value actually differs.
            private set => Set(ref _isDocumentEmpty, value);
        }

        public ITaskRunner TextTaskRunner => TaskRunner.Instance;

        internal ManagedDocument Document => _document;

        /// <summary>
        /// Uses lifted nullable comparisons, so an unsampled cache (null) counts as false; for
        /// example, null &gt; 0 is false.
        /// </summary>
        internal bool HasRevisions =>
            _previousRevisionsCount > 0 || _previousHasRevisions == true;

        private bool IsTextEditorFocused
        {
            get
            {
                // GetFocus returns the focused window attached to the calling thread's message
                // queue, so this is meaningful only on the UI thread.
                return _window.GetTextEditorHwnd() == PInvoke.GetFocus();
            }
        }

        #region Event Handlers
        private void BlockRemoved(object sender, IDocumentBlock e)
        {
            RaiseBlockChanged(e, BlockPriority.Low, true);
        }

        private void BlocksChanged(object sender, EventArgs e)
        {
            IsDocumentEmpty = _vDoc.Count == 0;
        }
        #endregion

        #region Word Functions

        private void SetStyleNames(ManagedStyles styles)
        {
            _headingStyles = WordUtils.GetHeadingStyleName(styles);
        }

        /// <summary>
        /// Retrieves an existing Word Paragraph, or creates a new one if needed
        /// </summary>
        /// <param name="para">The paragraph</param>
        /// <returns>Returns a WordParagraph object, or null if the paragraph is null or cannot be read</returns>
        private WordDocumentBlock UpdateParagraph(ManagedParagraph para, out bool canRelease)
        {
            // canRelease tells the caller whether it may dispose para. It becomes false only when
            // a new block is created here, because that block keeps the paragraph object.
            canRelease = true;
            if (para == null)
            {
                return null;
            }

            // While the model is empty, no lookups are made and every non-empty paragraph becomes
            // a new block.
            bool hasExistingBlocks = _vDoc.Count > 0;

            bool needsSave = false;
            // The ParaID fast path (Office 2010 and newer) returns an existing block without
            // reading the paragraph range. An ID of zero or less means there is no usable ID, so
            // the lookup falls through to position.
            if (hasExistingBlocks && OfficeVersion.Is2010OrNewer)
            {
                int eid = para.ParaID;
                if (eid > 0)
                {
                    WordDocumentBlock byEid = _vDoc.GetBlockByParaID(eid);
                    if (byEid != null)
                    {
                        return byEid;
                    }

                    // The paragraph has an ID that no block owns. If a block is found at its
                    // position, that block's cached ParaID is invalidated so that it is read
                    // again.
                    needsSave = true;
                }
            }

            try
            {
                using (ManagedRange range = para.Range)
                {
                    int start = range.Start;
                    // A range that spans only the paragraph mark has no text; for example, Start
                    // 10 and End 11 gives no block, and canRelease stays true.
                    if (range.End <= start + 1)
                    {
                        return null;
                    }

                    WordDocumentBlock wordPara = hasExistingBlocks
                        ? GetExistingParagraph(start)
                        : null;
                    if (wordPara == null)
                    {
                        canRelease = false;
                        // The new block keeps the paragraph, the heading-style callback and the
                        // start position it was found at.
                        wordPara = new WordDocumentBlock(this, para, GetParagraphFormatting, start);
                        _vDoc.InsertParagraph(wordPara);
                    }
                    else if (needsSave)
                    {
                        wordPara.InvalidateCachedParaID();
                    }

                    return wordPara;
                }
            }
            catch
            {
                return null;
            }
        }

        private ApiTextFormatting.FormattingTypeEnum? GetParagraphFormatting(string styleName)
        {
            // Styles collected from the document's heading styles map to Heading; all other styles
            // give no paragraph formatting.
            if (_headingStyles.Contains(styleName))
            {
                return ApiTextFormatting.FormattingTypeEnum.Heading;
            }

            return null;
        }

        public void TidyTags()
        {
            // Runs at the start of each timer pass unless the debug toggle disables it.
            _vDoc.CleanBlocks();
        }

        private WordDocumentBlock GetExistingParagraph(int rangeStart)
        {
            // A position with no block yields null through the cast; a block of any other type
            // would throw InvalidCastException.
            return (WordDocumentBlock)_vDoc.GetBlockAtPosition(rangeStart);
        }
        #endregion

        #region Full Document Checking
        public event EventHandler<bool> OnAllBlocksChecked;

        private IEnumerable<IDocumentBlock> GetAllElements()
        {
            if (_firstTime)
            {
                _firstTime = false;
            }

            // The Outlook cutoff is computed once per enumeration; outside Outlook it is
            // int.MaxValue, so the range read below is skipped.
            int originalMessageStart = OriginalMessageStart();

            foreach (ManagedParagraph paragraph in _paragraphs)
            {
                if (originalMessageStart < int.MaxValue)
                {
                    using var range = paragraph.Range;
                    // Enumeration stops at the first paragraph that starts at or after the cutoff;
                    // for example, with a cutoff of 500, a paragraph starting at 500 ends the
                    // walk.
                    if (range.Start >= originalMessageStart)
                    {
                        break;
                    }
                }

                // Each paragraph COM object is released right away unless a newly created block
                // has kept it.
                WordDocumentBlock block = UpdateParagraph(paragraph, out bool canRelease);
                if (canRelease)
                {
                    paragraph.Dispose();
                }

                if (block != null)
                {
                    yield return block;
                }
            }
        }

        /// <summary>
        /// Retrieves all WordParagraphLists. This is based on the Word Document object.
        /// </summary>
        private async Task<IReadOnlyList<WordDocumentList>> GetAllListsAsync(CancellationToken ct)
        {
            // Returns null when there is no document. The caller then keeps the list groupings it
            // already has.
            if (_document == null)
            {
                return null;
            }

            var result = new List<WordDocumentList>();
            using ManagedLists lists = _document.Lists;

            // Word collections are 1-based, so the loop runs from 1 to Count inclusive.
            for (int i = 1, n = lists.Count; i <= n; i++)
            {
                // The two stacks always have the same depth: childStack holds the open nested
                // lists and levelStack holds their list levels.
                var childStack = new Stack<WordDocumentList>();
                var levelStack = new Stack<int>();
                using (ManagedList list = lists[i])
                using (ManagedListParagraphs listParagraphs = list.ListParagraphs)
                {
                    int min = 1, max = listParagraphs.Count;
                    int currentListLevel = -1;

                    for (var j = min; j <= max; j++)
                    {
                        using ManagedParagraph par = listParagraphs[j];
                        using var range = par.Range;
                        int start = range.Start;

                        if (range.End <= start + 1)
                        {
                            continue;
                        }

                        // A non-empty list paragraph that the model does not yet know aborts the
                        // whole rebuild with null, rather than returning partial groupings.
                        IDocumentBlock paraBlock = _vDoc.GetBlockAtPosition(start);
                        if (paraBlock == null)
                        {
                            return null;
                        }

                        using ManagedListFormat listFormat = range.ListFormat;
                        int listLevelNum = listFormat.ListLevelNumber;

                        // Trace with levels 1,2,2,1,3: push A(1), push B(2), add to B, then level
                        // 1 pops B into result and adds to A, then push C(3). At the end C and A
                        // are popped, giving B, C, A before sorting.
                        if (listLevelNum > currentListLevel)
                        {
                            currentListLevel = listLevelNum;
                            childStack.Push(new WordDocumentList());
                            levelStack.Push(listLevelNum);
                        }
                        else if (listLevelNum < currentListLevel)
                        {
                            while (levelStack.Count > 0 && levelStack.Peek() > listLevelNum)
                            {
                                levelStack.Pop();
                                WordDocumentList completePara = childStack.Pop();
                                result.Add(completePara);
                            }

                            // A new list is pushed only when no open list matches this level; for
                            // example, levels 3 then 2 pop the level-3 list, leave the stack
                            // empty, and push a fresh level-2 list.
                            if (levelStack.Count == 0 || levelStack.Peek() < listLevelNum)
                            {
                                childStack.Push(new WordDocumentList());
                                levelStack.Push(listLevelNum);
                            }

                            currentListLevel = listLevelNum;
                        }

                        // Every list that is pushed receives the current block straight away, so
                        // each result list has at least one block.
                        childStack.Peek().AddBlock(paraBlock);
                    }

                    while (childStack.Count > 0)
                    {
                        WordDocumentList completeList = childStack.Pop();
                        result.Add(completeList);
                    }

                    // Yields after each Word list; cancellation throws OperationCanceledException,
                    // which the timer job's inner catch absorbs.
                    await TextTaskRunner.Yield();

                    ct.ThrowIfCancellationRequested();
                }
            }

            // Order the lists by doc position so they interleave with
            // paragraphs correctly during Update.
            return result.OrderBy(x => ((WordDocumentBlock)x.Blocks[0]).CachedStart).ToArray();
        }
        #endregion

        #region Block Changes
        private void RaiseBlockChanged(IDocumentBlock block, BlockPriority priority, bool isDeleted = false)
        {
            // Handlers run synchronously on the raising thread.
            OnBlockChanged?.Invoke(this,
                new BlockChangedEventArgs(block, priority, isDeleted));
        }
        public event EventHandler<BlockChangedEventArgs> OnBlockChanged;
        public event EventHandler<VisibleBlocksChangedEventArgs> VisibleBlocksChanged;
        public event EventHandler Reset;

        private async Task SetBlockChangedAsync(ManagedParagraph current,
            CancellationToken ct = default)
        {
            // Checks the stopped flag before the paragraph is read, so it is not disposed here
            // either after Stop.
            if (_stopped)
            {
                return;
            }

            WordDocumentBlock block = UpdateParagraph(current, out bool canRelease);
            if (canRelease)
            {
                current.Dispose();
            }

            if (block != null)
            {
                // Runs the block's change test on the UI context. A change is reported as Critical
                // only if the block still lies before the Outlook cutoff.
                if (await SynchronizationContextHelper.WithUIContext(
                    block.ChangedSinceLastCheckAsync(ct)))
                {
                    // Checked after the await so that a cancelled session raises no further
                    // events.
                    ct.ThrowIfCancellationRequested();

                    if (NotInOriginalMessage(block))
                    {
                        RaiseBlockChanged(block, BlockPriority.Critical);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the start character index in the given document where the 
        /// Outlook Original Message starts (via From:)
        /// </summary>
        /// <returns>The character index which is guaranteed to not include any Original Message text.
        /// An int.MaxValue is returned if either we're not dealing with Outlook, or we're sure there's 
        /// no Original Message text
        /// </returns>
        private int OriginalMessageStart()
        {
            if (!_isOutlook)
            {
                return int.MaxValue;
            }

            // The cutoff is queried from the document on every call, so NotInOriginalMessage
            // re-reads it for each block.
            using var content = _document.Content;
            return WordUtils.GetStartOfFromForOutlook(true, _document, content);
        }

        private bool NotInOriginalMessage(WordDocumentBlock block)
        {
            // The block start must be strictly below the cutoff; with a cutoff of 500, a block at
            // 499 passes and one at 500 does not, which matches the break in GetAllElements.
            return !_isOutlook || OriginalMessageStart() > block.GetStart();
        }

        #endregion

        #region Start/Stop Reset
        public void Start(int initialDelayMilliseconds)
        {
            // A second Start while running is ignored; Stop must be called before the job can be
            // recreated.
            if (_cts != null)
            {
                return;
            }

            try
            {
                _stopped = false;
                _cts = new CancellationTokenSource();
                CancellationToken ct = _cts.Token;

                _doubleChecker = new DispatcherTimerJob(
                    "Block Double Checker",
                    _documentName, 5000,
                    ct,
                    async t =>
                    {
                        // Passes are skipped while the Word window is inactive; this check can
                        // also dispose the job once the window is gone.
                        if (!WindowActive())
                        {
                            return;
                        }

                        try
                        {
                            if (DebugFeatureToggle.DontDoubleCheckBlocks)
                            {
                                return;
                            }

                            if (!DebugFeatureToggle.DontDoubleCheckTidyTags)
                            {
                                TidyTags();
                            }

                            try
                            {
                                bool hasChanges = false;
                                // Performance recommended this be used in just one block rather than individually in each block
                                bool fastCheckNeeded = false;

                                // Revisions are sampled only outside Outlook, and only on the
                                // first pass or while the editor has focus. On Office 2013 and
                                // newer, a fast check is requested when the presence of revisions
                                // changes or any revision exists; on older versions, only when the
                                // count changes (3 then 3 gives false, 3 then 4 gives true).
                                if (!_isOutlook)
                                {
                                    if (OfficeVersion.Is2013OrNewer)
                                    {
                                        // On the first pass the cache is null, so the comparison
                                        // is always unequal and a fast check is requested.
                                        if (_previousHasRevisions == null || IsTextEditorFocused)
                                        {
                                            bool hasRevisions = GetHasRevisions();
                                            fastCheckNeeded = hasRevisions != _previousHasRevisions || hasRevisions;
                                            _previousHasRevisions = hasRevisions;
                                        }
                                    }
                                    else
                                    {
                                        if (_previousRevisionsCount == null || IsTextEditorFocused)
                                        {
                                            int revisionCount = GetRevisionCount();
                                            fastCheckNeeded = revisionCount != _previousRevisionsCount;
                                            _previousRevisionsCount = revisionCount;
                                        }
                                    }
                                }

                                foreach (IDocumentBlock block in GetAllElements())
                                {
                                    if (DebugFeatureToggle.DontDoubleCheckBlocksLength)
                                    {
                                        continue;
                                    }

                                    // Blocks that need checking are raised as Medium, so they rank
                                    // between Critical queued edits and Low removals.
                                    if (block.NeedsCheck(fastCheckNeeded))
                                    {
                                        hasChanges = true;
                                        RaiseBlockChanged(block, BlockPriority.Medium);

                                        // Give the event the opportunity to be raised before continuing
                                        await TextTaskRunner.Yield();
                                    }
                                    else
                                    {
                                        // Give the editor a small slice of time
                                        if (_doubleCheckerDelayer != null)
                                        {
                                            // The delayer is nulled by Dispose, so the pause is
                                            // skipped after disposal.
                                            await _doubleCheckerDelayer.Delay(100);
                                        }
                                    }

                                    // Bail early because its in-accurate now and we will double-check again later
                                    if (t.IsCancellationRequested)
                                    {
                                        return;
                                    }
                                }

                                // List groupings are rebuilt only after every paragraph has a
                                // block, because GetAllListsAsync aborts on any paragraph it
                                // cannot find.
                                IReadOnlyList<WordDocumentList> allTables = await SynchronizationContextHelper.WithUIContext(GetAllListsAsync(ct));
                                if (allTables != null)
                                {
                                    _vDoc.UpdateLists(allTables);
                                }

                                // Reports whether any block was flagged during this pass. It is
                                // not raised when the pass returns early or throws.
                                OnAllBlocksChecked?.Invoke(this, hasChanges);
                            }
                            catch
                            {
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                        }
                    },
                    initialDelayMilliseconds);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports 0 when insertions and deletions are not shown inline. If reading that setting
        /// throws, it falls through to counting the revisions anyway.
        /// </summary>
        private int GetRevisionCount()
        {
            try
            {
                if (!_document.ShowInsertionsAndDeletionsInline)
                {
                    return 0;
                }
            }
            catch
            {
                // just in case
            }

            using (var range = _document.Content)
            using (var revisions = range.Revisions)
            {
                return revisions.Count;
            }
        }

        /// <summary>
        /// The same as GetRevisionCount, except that it only fetches the first revision, so there
        /// is no need to count them all.
        /// </summary>
        private bool GetHasRevisions()
        {
            try
            {
                if (!_document.ShowInsertionsAndDeletionsInline)
                {
                    return false;
                }
            }
            catch
            {
                // just in case
            }

            using (var range = _document.Content)
            using (var revisions = range.Revisions)
            using (var first = revisions.FirstOrDefault())
            {
                return first != null;
            }
        }

        private bool WindowActive()
        {
            // Must be called on the task runner's thread; VerifyAccess enforces this.
            TaskRunner.Instance.VerifyAccess();

            bool active = false;
            // A window handle of zero, or that specific COM error from Word, disposes the timer
            // job. This stops further passes until Stop and Start are called again, and the method
            // reports the window as inactive.
            if (_window.GetHwnd() == IntPtr.Zero)
            {
                _doubleChecker?.Dispose();
                _doubleChecker = null;
            }
            else
            {
                var window = _window.Window;
                try
                {
                    active = (window as ManagedWindow)?.Active ?? false;
                }
                catch (COMException e) when (e.GetHResult() == 0x800A16C1)
                {
                    _doubleChecker?.Dispose();
                    _doubleChecker = null;
                }
            }

            return active;
        }

        public void Stop()
        {
            // The stopped flag is set even when the wrapper was never started. Clearing the model
            // means the next Start rebuilds every block from scratch.
            try
            {
                _stopped = true;

                if (_cts != null)
                {
                    _cts?.Cancel();
                    try
                    {
                        _doubleChecker?.Dispose();
                    }
                    catch
                    {
                    }

                    _doubleChecker = null;
                    _cts = null;
                    _vDoc.Clear();
                }
            }
            catch
            {
                // just in case
            }
        }
        #endregion

        #region Block Tool Counters
        /// <summary>
        /// Counts all Word paragraphs, including empty ones and those past the Outlook cutoff,
        /// whereas KnownBlocks counts only blocks held in the model.
        /// </summary>
        public int TotalBlocks()
        {
            return _paragraphs.Count;
        }

        public int KnownBlocks()
        {
            return _vDoc.Count;
        }
        #endregion

        public bool TooLongForRealtime()
        {
            // Always false, so document length never disables realtime checking.
            return false;
        }

        #region Queued Changes
        /// <summary>
        /// Holds queued ranges ordered by BlockPriority; the queue owns each range until it is
        /// dequeued and disposed.
        /// </summary>
        private readonly Priority_Queue.SimplePriorityQueue<ManagedRange, BlockPriority>
            _changesToCheck = new Priority_Queue.SimplePriorityQueue<ManagedRange, BlockPriority>();

        public void AddQueuedChange(IRange para, BlockPriority priority)
        {
            // Only ManagedRange instances are accepted; any other IRange implementation throws
            // InvalidCastException here.
            _changesToCheck.Enqueue((ManagedRange)para, priority);
        }

        public async Task ProcessQueuedChangesAsync()
        {
            // Before Start, nothing is drained, so queued ranges stay in the queue.
            if (_cts == null)
            {
                return;
            }

            CancellationToken ct = _cts.Token;
            while (_changesToCheck.TryDequeue(out ManagedRange para))
            {
                // Only the first paragraph of each queued range is checked. SetBlockChangedAsync
                // disposes it unless a new block keeps it.
                using (para)
                using (ManagedParagraphs paras = para.Paragraphs)
                {
                    try
                    {
                        await SynchronizationContextHelper.WithUIContext(
                            SetBlockChangedAsync(paras.First, ct));
                    }
                    catch (OperationCanceledException)
                    {
                        // Swallow the exception on shutdown
                        return;
                    }

                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }
                }
            }
        }

        #endregion

        #region IDisposable
        public void Dispose()
        {
            try
            {
                // The view event is detached first so that no new debounce starts. The disposed
                // flag, set in finally even when a release throws, stops any pending callbacks.
                _window.ViewChanged -= OnViewChanged;

                _cts?.Cancel();
                _document?.Dispose();
                _document = null;

                _paragraphs?.Dispose();
                _paragraphs = null;

                _doubleChecker?.Dispose();
                _doubleChecker = null;

                _doubleCheckerDelayer?.Dispose();
                _doubleCheckerDelayer = null;

                _viewChangeDebouncer.Dispose();

                _vDoc?.Dispose();
                _vDoc = null;
            }
            catch (Exception e)
            {
                GlobalExceptionHandler.LogError(e);
            }
            finally
            {
                _disposed = true;
            }
        }

        #endregion

        public void MarkBlockAsChanged(IDocumentBlock block)
        {
            // Lets callers force a Critical report without the change test used by
            // SetBlockChangedAsync.
            RaiseBlockChanged(block, BlockPriority.Critical);
        }

        #region View Change Handling

        private void OnViewChanged(object sender, EventArgs e)
        {
            if (_disposed)
            {
                return;
            }

            // Bursts of view changes are collapsed into one call after 1000 ms. The disposed flag
            // is checked at each stage, because Dispose may run between the debounce and the
            // invoke.
            _viewChangeDebouncer.Debounce(1000, _ =>
            {
                if (_disposed)
                {
                    return;
                }

                TaskRunner.Instance.BeginInvoke(
                    (Action)OnViewChangedCore);
            });
        }

        private void OnViewChangedCore()
        {
            if (_disposed)
            {
                return;
            }

            // Visible blocks are computed only when there is a subscriber. The event is raised
            // only if at least one block is found, and failures are swallowed.
            var handler = VisibleBlocksChanged;
            if (handler != null)
            {
                try
                {
                    IDocumentBlock[] visible = GetVisibleBlocks().ToArray();
                    if (visible.Length > 0)
                    {
                        handler(this,
                            new VisibleBlocksChangedEventArgs(visible));
                    }
                }
                catch
                {
                }
            }
        }

        private ManagedRange GetVisibleRange()
        {
            (int visStart, int visEnd) = _window.CachedVisibleScreenLimits;
            // Cached limits such as (0, 0) or (-1, 200) give null, so no range is created.
            if (visStart >= 0 && visEnd > visStart)
            {
                return _document.Range(visStart, visEnd);
            }

            return null;
        }

        /// <summary>
        /// Uses the same UpdateParagraph path, so scrolling into paragraphs not yet in the model
        /// creates blocks for them. Unlike GetAllElements, it applies no Outlook cutoff.
        /// </summary>
        private IEnumerable<IDocumentBlock> GetVisibleBlocks()
        {
            using (ManagedRange visibleRange = GetVisibleRange())
            {
                if (visibleRange == null)
                {
                    yield break;
                }

                using (ManagedParagraphs paragraphs = visibleRange.Paragraphs)
                {
                    foreach (ManagedParagraph paragraph in paragraphs)
                    {
                        WordDocumentBlock block = UpdateParagraph(paragraph,
                            out bool needsRelease);
                        if (needsRelease)
                        {
                            paragraph.Dispose();
                        }

                        if (block != null)
                        {
                            yield return block;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Empty explicit interface member; within this class, updates come from the timer job,
        /// queued changes and view events.
        /// </summary>
        void IEditorWrapper.Update()
        {
        }
    }
}
