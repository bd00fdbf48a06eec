/*
 * Keeps a set of checkable blocks in step with an IA2 document and raises OnBlockChanged so that
 * listeners can check their text. Start subscribes to document text changes and, after a delay,
 * walks every paragraph. Each text change then invalidates every block's cached text and schedules
 * either a debounced recheck of the source paragraph through a queue or a debounced walk of the
 * whole document. The walk is guarded by an in-progress flag and a pending flag, so only one runs
 * at a time and a request that arrives mid-run triggers one more run afterwards. Stop cancels the
 * shared token and clears the blocks, and Dispose also detaches listeners and disposes the
 * document and helpers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutomationCommon;
using GalaSoft.MvvmLight;
using IA2Text;
using log4net.Core;
using CalnoVex;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using PRITENOTextObjectModel;

namespace MelmeFen.Realtime {
    public class IA2DocumentWrapper : ObservableObject, IEditorWrapper {
        #region Fields

        /// <summary>
        /// Holds the blocks created so far; paragraphs are matched to them by UniqueID.
        /// </summary>
        private IA2VirtualDocument _vDoc;
        private IA2Document _document;
        private Debouncer _textChangeDebouncer;
        private Debouncer _paraChangeDebouncer;
        /// <summary>
        /// Non-null only while started: Start returns early when it is set, and Stop cancels and
        /// clears it so that Start can run again.
        /// </summary>
        private CancellationTokenSource _cts;
        private bool _stopped;
        /// <summary>
        /// Paragraphs awaiting a recheck, filled by AddQueuedChange and drained by
        /// ProcessQueuedChangesAsync.
        /// </summary>
        private readonly ConcurrentQueue<IA2Paragraph> _changesToCheck = new ConcurrentQueue<IA2Paragraph>();
        private readonly IOverlaidWindow _window;
        private readonly IUserSettings _userSettings;
        private readonly ITextEditorListener _textEditorListener;

        /// <summary>
        /// Prevents overlapping invocations of <see cref="CheckAllBlocksAsync"/>.
        /// Each call iterates the entire document list and can take seconds;
        /// allowing multiple concurrent runs causes UI thread contention.
        /// </summary>
        private bool _checkAllBlocksInProgress;
        private bool _checkAllBlocksPending; // a request arrived while one was already running
        private readonly string _documentName;
        /// <summary>
        /// Starts true and is updated from the block count each time the virtual document reports
        /// that its blocks changed.
        /// </summary>
        private bool _isDocumentEmpty = true;

        #endregion

        #region Constructors

        public IA2DocumentWrapper(IA2Document document, IOverlaidWindow window, IUserSettings userSettings, ITextEditorListener textEditorListener)
        {
            AutomationThread.Current.VerifyAccess();
            _document = document;
            _window = window;
            _vDoc = new IA2VirtualDocument(_document.Application.CanGetDistanceBetweenRangeEndpoints);
            _vDoc.BlockRemoved += BlockRemoved;
            _vDoc.BlocksChanged += BlocksChanged;
            _userSettings = userSettings;
            _userSettings.Changed += OnUserSettingsChanged;
            _textEditorListener = textEditorListener;
            _textChangeDebouncer = new Debouncer();
            _paraChangeDebouncer = new Debouncer();

            // Scroll and caret-position events are handled only for web editors, where they tidy
            // tags and schedule a walk.
            if (_document.Application.EditorInfo.Type == EditorType.Web)
            {
                _textEditorListener.Scroll += OnScroll;
                _textEditorListener.PositionChanged += OnPositionChanged;
            }
        }

        #endregion

        #region Properties

        public bool IsDocumentEmpty
        {
            get => _isDocumentEmpty;
            // The MvvmLight Set raises PropertyChanged only when the value actually changes.
            private set => Set(ref _isDocumentEmpty, value);
        }

        public ITaskRunner TextTaskRunner => AutomationThread.Current;

        #endregion

        #region IDocumentWrapper
        #region Events

        private void OnDocumentTextChanged(object sender, TextChangedEventArgs e)
        {
            // Invalidates every block's cached text first, so later reads see the new document
            // content.
            _vDoc.OnTextChanged();
            if (e.SourceUniqueId != null)
            {
                var para = _vDoc.GetBlockById(e.SourceUniqueId.Value);
                if (para != null)
                {
                    // For a known paragraph this queues a targeted recheck and then still falls
                    // through to the slower whole-document walk below.
                    QueueParaChange(para.Paragraph);
                }
                else
                {
                    if (e.Action == TextChangeAction.Inserted && _document.Application.EditorInfo.App == EditorApp.Web) { 
                        // Firefox responds to pressing Enter with a text change but no
                        // paragraph changed event. Chrome does not have this problem.
                        QueueCheckAllBlocks(100); // Quicker! Chrome needs it for cursor position.
                        return;
                    }
                }
            }
            // Reached for changes with no source id and for unknown sources other than web
            // insertions.
            QueueCheckAllBlocks(1000);
        }

        private void BlockRemoved(object sender, IDocumentBlock e)
        {
            RaiseBlockChanged(e, BlockPriority.NormalHigh, true);
        }

        private void BlocksChanged(object sender, EventArgs e)
        {
            IsDocumentEmpty = _vDoc.Count == 0;
        }

        #endregion
        #region Interface Implementation

        /// <summary>
        /// Ownership: canRelease is false only when a new block was created, because that block now
        /// owns the paragraph; otherwise the caller may dispose it. Returns null for a missing,
        /// disposed or empty paragraph, or when any step throws.
        /// </summary>
        private IDocumentBlock UpdateParagraph(IA2Paragraph para, out bool canRelease)
        {
            canRelease = true;
            if (para == null || para.IsDisposed)
            {
                return null;
            }
            try {
                if (para.IsDisposed || para.IsEmpty)
                {
                    return null;
                }
                // Example: for a paragraph with UniqueID 7 when a block with Id 7 already exists,
                // this returns the existing block and leaves the new paragraph object for the
                // caller to dispose.
                var exists = GetExistingParagraph(para);
                if (exists == null)
                {
                    canRelease = false;
                    exists = new IA2DocumentBlock(para, _userSettings);
                    _vDoc.InsertParagraph(exists);
                }
                return exists;
            }
            catch {
                return null;
            }
        }

        public void TidyTags()
        {
            _vDoc.CleanBlocks();
        }

        private IDocumentBlock GetExistingParagraph(IA2Paragraph para)
        {
            var block = _vDoc.GetBlockById(para.UniqueID);
            return block;
        }

        public event EventHandler<bool> OnAllBlocksChecked;

        /// <summary>
        /// Lazy: each paragraph is resolved, and disposed unless a new block adopted it, only as
        /// the caller enumerates, so leaving the loop early leaves later paragraphs untouched.
        /// </summary>
        private IEnumerable<IDocumentBlock> GetAllElements()
        {
            var paras = _document.Paragraphs;
            foreach (var para in paras) {
                var block = UpdateParagraph(para, out bool canRelease);
                if (canRelease) {
                    para.Dispose(); // Just what we need to do for efficient running...
                }
                if (block != null)
                    yield return block;
            }
        }

        private void RaiseBlockChanged(IDocumentBlock block, BlockPriority priority, bool isDeleted)
        {
            OnBlockChanged?.Invoke(this, new BlockChangedEventArgs(block, priority, isDeleted));
        }

        public event EventHandler<BlockChangedEventArgs> OnBlockChanged;

        public event EventHandler<VisibleBlocksChangedEventArgs> VisibleBlocksChanged;

        public event EventHandler Reset;

        /// <summary>
        /// With dontRelease true the paragraph is never disposed here, which leaves its lifetime to
        /// the caller. A block is reported only when its text differs from its last-check snapshot,
        /// and never after Stop.
        /// </summary>
        private async Task SetBlockChangedAsync(IA2Paragraph current, CancellationToken ct = default(CancellationToken), bool dontRelease = false)
        {
            if (!_stopped) {
                var para = current;
                var block = UpdateParagraph(para, out bool canRelease);
                if (canRelease && !dontRelease) para.Dispose();
                if (block != null)
                    if (await block.ChangedSinceLastCheckAsync(ct)) {
                        // A cancellation seen after the comparison suppresses the event by
                        // throwing.
                        ct.ThrowIfCancellationRequested();
                        RaiseBlockChanged(block, BlockPriority.NormalHigh, false);
                    }
            }
        }

        /// <summary>
        /// A second call while started returns at once. Cancellation during the delay or the walk
        /// ends quietly, and other exceptions are logged because an async void method has no caller
        /// to observe them.
        /// </summary>
        public async void Start(int initialDelayMilliseconds)
        {
            AutomationThread.Current.VerifyAccess();

            if (_cts != null)
                return; // Already running - not sure whose fault this is?

            try {
                _stopped = false;
                _cts = new CancellationTokenSource();
                // Subscribed before the delay, so edits made during the delay already schedule
                // work.
                _document.TextChanged += OnDocumentTextChanged;
                var ct = _cts.Token;
                await Task.Delay(initialDelayMilliseconds, ct);
                await CheckAllBlocksAsync();
            }
            catch (OperationCanceledException) {
            }
            catch (Exception ex) {
                GlobalExceptionHandler.LogError(ex);
            }
        }

        private void QueueCheckAllBlocks(int delay = 1000)
        {
            // The null-conditional call covers Dispose having set the debouncer to null. The
            // callback is marshalled to the automation thread, where both flags are read and
            // written.
            _textChangeDebouncer?.Debounce(delay, _ => {
                AutomationThread.Current.BeginInvoke(new Action(async () => {
                    // If already in progress, mark pending so it re-runs afterwards.
                    _checkAllBlocksPending = true;
                    await CheckAllBlocksAsync();
                }));
            }, null);
        }

        /// <summary>
        /// The loop through the blocks is costing us up to 10 UI redraws per second. That
        /// way lots of contention. Guard against 2 instances running at once which basically
        /// just renders us useless and makes carets dance around.
        /// </summary>
        private async Task CheckAllBlocksAsync() {
            // Example: while a walk is running, a debounced request sets pending and calls in;
            // this returns at once, and the running walk's finally block sees pending still true
            // and queues one more walk after 1000 ms. When nothing is running, the flag is cleared
            // here so the run does not requeue itself.
            if (_checkAllBlocksInProgress) return;
            _checkAllBlocksPending = false;
            _checkAllBlocksInProgress = true;
            try {
                await CheckAllBlocksImpl();
                AutomationThread.Current.VerifyAccess(); // verify we're on the right thread after my convoluted CheckAllBlocksImpl.

            } catch (OperationCanceledException) {
            }
            catch (Exception) {
                // Any other failure schedules a retry after 1000 ms.
                QueueCheckAllBlocks(1_000);
            }
            finally {
                _checkAllBlocksInProgress = false;
                if (_checkAllBlocksPending)
                    QueueCheckAllBlocks(1_000);
            }
        }

        private async Task CheckAllBlocksImpl()
        {
            // After Stop the token source is null, and the walk does nothing.
            if (_cts == null) return;
            var ct = _cts.Token;

            if (!DebugFeatureToggle.DontDoubleCheckTidyTags)
                TidyTags();

            // Find new blocks - somewhat slow. Only needs to be done when
            // we start and then when something has been added (no way to check for
            // deletions other than the block we're checking being empty and removed)

            bool anyBlocks = false;
            foreach (var block in GetAllElements()) {
                if (ct.IsCancellationRequested)
                    return;

                // Pauses in one-second steps while the editor is not focused; a cancellation
                // during the wait throws OperationCanceledException, which CheckAllBlocksAsync
                // absorbs.
                while (!_window.TextEditor.IsFocused)
                    await Task.Delay(1000, ct);

                if (!DebugFeatureToggle.DontDoubleCheckBlocksLength)
                {
                    if (block.NeedsCheck(false))
                    {
                        anyBlocks = true;
                        RaiseBlockChanged(block, BlockPriority.AllBlockChecks, false);
                        await AutomationThread.Current.Yield(); // since the event listeners do the real work.
                    }
                    else
                    {
                        // Blocks that need no check still cost 100 ms each, so 300 unchanged
                        // paragraphs take at least 30 seconds per walk.
                        await Task.Delay(100, ct);
                    }

                    if (ct.IsCancellationRequested)
                        return;

                }
                if (ct.IsCancellationRequested)
                    return;

            } // end foreach
            // Raised only when the walk reaches the end without cancellation; the argument says
            // whether any block was reported.
            OnAllBlocksChecked?.Invoke(this, anyBlocks);
        }

        public void Stop()
        {
            AutomationThread.Current.VerifyAccess();
            try {
                _stopped = true;

                // Without this, GenerateReport won't work because we're still reacting
                if (_document != null) _document.TextChanged -= OnDocumentTextChanged;

                // Cancels running walks and queue processing, and nulling the source lets a later
                // Start begin again.
                _cts?.Cancel();
                _cts = null;
                // Clearing the blocks means the next walk rebuilds them, and each new block starts
                // with no snapshot and so needs a check.
                _vDoc?.Clear();
            }
            catch (Exception ex) {
                GlobalExceptionHandler.LogError(ex);
            }
        }

        /// <summary>
        /// Counts the document's current paragraphs, whereas KnownBlocks counts only the blocks
        /// created so far.
        /// </summary>
        public int TotalBlocks()
        {
            return _document.Paragraphs.Count();
        }

        public int KnownBlocks()
        {
            return _vDoc.Count;
        }

        public bool TooLongForRealtime()
        {
            return false;
        }

        public void AddQueuedChange(IRange para, BlockPriority priority)
        {
            // Only IA2Range instances are accepted; the cast throws for any other IRange.
            _changesToCheck.Enqueue(((IA2Range)para).GetParagraph());
        }

        public async Task ProcessQueuedChangesAsync()
        {
            // Does nothing after Stop, which leaves any queued paragraphs in the queue.
            if (_cts == null) return;

            var ct = _cts.Token;
            // Drains until the queue is empty or the token is cancelled; a paragraph disposed in
            // the meantime is skipped without ending the loop.
            do {
                if (!_changesToCheck.TryDequeue(out IA2Paragraph para))
                    break;

                try {
                    if (!para.IsDisposed) await SetBlockChangedAsync(para, ct, true);
                }
                catch (ObjectDisposedException) {
                }
                catch (OperationCanceledException) {
                    break;
                }
            } while (!ct.IsCancellationRequested);
        }

        public void Dispose()
        {
            AutomationThread.Current.VerifyAccess();
            try {
                // Stop runs first, so no walk or handler keeps using the document while it is
                // being disposed.
                Stop();

                if (_textEditorListener != null) {
                    _textEditorListener.Scroll -= OnScroll;
                    _textEditorListener.PositionChanged -= OnPositionChanged;
                }
                _userSettings.Changed -= OnUserSettingsChanged;
                _document?.Dispose();
                _document = null;
                _textChangeDebouncer?.Dispose();
                _textChangeDebouncer = null;
                _paraChangeDebouncer?.Dispose();
                _paraChangeDebouncer = null;
                _vDoc?.Dispose();
                _vDoc = null;
            }
            catch (Exception ex) {
                GlobalExceptionHandler.LogError(ex);
            }
        }

        public void MarkBlockAsChanged(IDocumentBlock block)
        {
            RaiseBlockChanged(block, BlockPriority.Removed, false);
        }

        #endregion

        public void Update()
        {
            // Depricated
        }
        #endregion

        private void OnUserSettingsChanged(object sender, EventArgs e)
        {
            // Reset is posted to the automation thread's task runner rather than raised on the
            // thread that reported the settings change.
            TextTaskRunner.BeginInvoke(new Action(() =>
            {
                Reset?.Invoke(this, EventArgs.Empty);
            }));
        }

        #region Handle Para Change (for Chrome)
        private void QueueParaChange(IA2Paragraph para) {
            try {
                // The paragraph is queued at once, and a debounced callback later drains the queue
                // on the automation thread. Any failure here is swallowed so that text-change
                // handling carries on.
                AddQueuedChange(para.Range, BlockPriority.Removed);
                _paraChangeDebouncer.Debounce(500, _ =>
                {
                    TextTaskRunner.BeginInvoke(new Action(async () =>
                    {
                        await ProcessQueuedChangesAsync();
                    }));
                }, null);
            } catch { }
        }
        #endregion
        #region Handle Intermediate changes
        private void OnScroll(object sender, ScrollEventArgs e) {
            HandlePositionChanged(e.IsIntermediate);
        }

        private void OnPositionChanged(object sender, PositionChangedEventArgs e) {
            HandlePositionChanged(e.IsIntermediate);
        }

        private void HandlePositionChanged(bool? isIntermediate) {
            // Only an explicit true skips; null and false both count as final positions.
            if (isIntermediate == true) {
                return;
            }
            TidyTags();
            QueueCheckAllBlocks(500);
        }
        #endregion
    }
}
