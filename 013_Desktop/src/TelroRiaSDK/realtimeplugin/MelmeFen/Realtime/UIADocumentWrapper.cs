/*
 * Wraps a UI Automation document for realtime checking: it mirrors paragraphs into a
 * UIAVirtualDocument of blocks and raises OnBlockChanged when a block needs checking or is
 * removed. Start hooks TextChanged and, after an initial delay, runs a full scan. Each text change
 * then invalidates block caches and queues a debounced rescan, and two flags keep scans from
 * overlapping while remembering requests that arrive mid-scan. Single paragraphs can also be
 * queued by position through AddQueuedChange and drained by ProcessQueuedChangesAsync. _cts is
 * non-null only between Start and Stop, and the constructor, Start, Stop and Dispose verify they
 * run on the automation thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutomationCommon;
using GalaSoft.MvvmLight;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Utils;
using PRITENOTextObjectModel;
using UIAText;

namespace MelmeFen.Realtime
{
    public class UIADocumentWrapper : ObservableObject, IEditorWrapper
    {
        private UIAVirtualDocument _vDoc;
        private  UIADocument _document;
        /// <summary>
        /// Set to null by Dispose, after which QueueCheckAllBlocks does nothing.
        /// </summary>
        private Debouncer _textChangeDebouncer;
        /// <summary>
        /// Non-null only while started: Start returns early when it is set, and Stop cancels and
        /// clears it.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Set by Stop so SetBlockChangedAsync returns without work; Start clears it.
        /// </summary>
        private bool _stopped;
        private readonly IOverlaidWindow _window;
        private readonly IUserSettings _userSettings;
        /// <summary>
        /// Starts true and is kept in step with the block count by BlocksChanged.
        /// </summary>
        private bool _isDocumentEmpty = true;

        /// <summary>
        /// _checkAllBlocksInProgress rejects overlapping scans, and _checkAllBlocksPending records
        /// that a scan was requested while one was running.
        /// </summary>
        private bool _checkAllBlocksInProgress;
        private bool _checkAllBlocksPending;
        private readonly string _documentName;
        /// <summary>
        /// Holds collapsed clones that this wrapper owns until ProcessQueuedChangesAsync dequeues
        /// and disposes them.
        /// </summary>
        private readonly ConcurrentQueue<UIARange> _changesToCheck = new ConcurrentQueue<UIARange>();

        public UIADocumentWrapper(UIADocument document, IOverlaidWindow window, IUserSettings userSettings)
        {
            AutomationThread.Current.VerifyAccess();
            _vDoc = new UIAVirtualDocument(document.Application);
            _vDoc.BlockRemoved += BlockRemoved;
            _vDoc.BlocksChanged += BlocksChanged;
            _window = window;
            _userSettings = userSettings;
            _userSettings.Changed += OnUserSettingsChanged;
            _document = document;
            _documentName = document.FullName;
            _textChangeDebouncer = new Debouncer();
        }

        public bool IsDocumentEmpty
        {
            get { return _isDocumentEmpty; }
            // ObservableObject.Set raises PropertyChanged only when the value actually changes.
            private set { Set(ref _isDocumentEmpty, value); }
        }

        public bool IsDisposed { get; private set; }

        public ITaskRunner TextTaskRunner => AutomationThread.Current;

        private void OnDocumentTextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsDisposed)
                return;

            _vDoc.OnTextChanged();
            
            // A reset from an EditorType.Access document rescans after 100 instead of the default
            // 1000.
            if (e.Reset && _document.Application.EditorType == EditorType.Access)
            {
                QueueCheckAllBlocks(100);
            }
            else
            {
                QueueCheckAllBlocks();
            }
        }

        /// <summary>
        /// Removed blocks are reported with isDeleted set to true and priority Zero.
        /// </summary>
        private void BlockRemoved(object sender, IDocumentBlock e)
        {
            RaiseBlockChanged(e, BlockPriority.Zero, true);
        }

        private void BlocksChanged(object sender, EventArgs e)
        {
            IsDocumentEmpty = _vDoc.Count == 0;
        }

        /// <summary>
        /// Finds or creates the block for para. canRelease tells the caller who owns para: true
        /// means the caller must dispose it, false means a new UIADocumentBlock now holds it inside
        /// the virtual document. Null, disposed or empty paragraphs and any exception give null.
        /// </summary>
        private IDocumentBlock UpdateParagraph(UIARange para, out bool canRelease)
        {
            canRelease = true;

            if (para is null || para.IsDisposed)
                return null;

            try
            {
                _document.Update();

                if (para.IsDisposed)
                    return null;

                if (para.IsEmpty)
                    return null;

                IDocumentBlock block = GetExistingParagraph(para);
                if (block == null)
                {
                    canRelease = false;
                    block = new UIADocumentBlock(para, _userSettings);
                    _vDoc.InsertParagraph(block);
                }

                return block;
            }
            catch
            {
                return null;
            }
        }

        public void TidyTags()
        {
            _document.Update();
            _vDoc.CleanBlocks();
        }
        
        private IDocumentBlock GetExistingParagraph(UIARange para)
        {
            return _vDoc.GetBlockAtPosition(para);
        }

        public event EventHandler<bool> OnAllBlocksChecked;

        /// <summary>
        /// Lazy: each paragraph is fetched, matched or inserted only when the consumer asks for the
        /// next block, so a scan registers paragraphs between its awaits.
        /// </summary>
        private IEnumerable<IDocumentBlock> GetAllElements()
        {
            foreach (UIARange element in _document.Paragraphs)
            {
                IDocumentBlock block = UpdateParagraph(element, out bool canRelease);
                if (canRelease)
                {
                    element.Dispose();
                }
                if (block != null)
                {
                    yield return block;
                }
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
        /// Releases current unless a new block took it, then raises a priority Zero change only if
        /// the block reports a change since its last check. If cancellation is observed after that
        /// await, it throws instead of raising the change.
        /// </summary>
        private async Task SetBlockChangedAsync(UIARange current, CancellationToken ct = default)
        {
            if (_stopped)
                return;

            IDocumentBlock block = UpdateParagraph(current, out bool canRelease);
            if (canRelease)
            {
                current.Dispose();
            }

            if (block != null)
            {
                if (await block.ChangedSinceLastCheckAsync(ct))
                {
                    ct.ThrowIfCancellationRequested();
                    RaiseBlockChanged(block, BlockPriority.Zero, false);
                }
            }
        }

        /// <summary>
        /// Declared async void, so every failure is logged or swallowed here, and a Stop during the
        /// initial delay ends it through OperationCanceledException. A second Start before Stop
        /// returns at once.
        /// </summary>
        public async void Start(int initialDelayMilliseconds)
        {
            AutomationThread.Current.VerifyAccess();

            if (_cts != null)
                return;

            try
            {
                _stopped = false;
                _cts = new CancellationTokenSource();
                _document.TextChanged += OnDocumentTextChanged;
                CancellationToken ct = _cts.Token;

                await Task.Delay(initialDelayMilliseconds, ct);

                // The first scan runs directly, without the debouncer.
                await CheckAllBlocksAsync();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                CalnoVex.GlobalExceptionHandler.LogError(e);
            }
        }

        /// <summary>
        /// Trace: a call during a running scan posts a callback that sets _checkAllBlocksPending
        /// and calls CheckAllBlocksAsync, which returns at once. The running scan's finally then
        /// sees the flag and queues another pass.
        /// </summary>
        private void QueueCheckAllBlocks(int delay = 1000)
        {
            _textChangeDebouncer?.Debounce(delay, _ => AutomationThread.Current.BeginInvoke(async () =>
            {
                _checkAllBlocksPending = true;
                await CheckAllBlocksAsync();
            }));
        }

        /// <summary>
        /// Clearing the pending flag before the scan means only requests made during this scan
        /// trigger a follow-up. Any failure other than cancellation schedules a retry with the
        /// default delay.
        /// </summary>
        private async Task CheckAllBlocksAsync()
        {
            if (_checkAllBlocksInProgress)
                return;

            _checkAllBlocksPending = false;
            _checkAllBlocksInProgress = true;
            try
            {
                await CheckAllBlocksImpl();
                AutomationThread.Current.VerifyAccess();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                QueueCheckAllBlocks();
            }
            finally
            {
                _checkAllBlocksInProgress = false;
                if (_checkAllBlocksPending)
                {
                    QueueCheckAllBlocks();
                }
            }
        }

        /// <summary>
        /// Returns quietly when not started; cancellation ends the scan without raising
        /// OnAllBlocksChecked.
        /// </summary>
        private async Task CheckAllBlocksImpl()
        {
            if (_cts == null)
                return;
            CancellationToken ct = _cts.Token;


            if (!DebugFeatureToggle.DontDoubleCheckTidyTags)
            {
                TidyTags();
            }

            bool anyBlocks = false;

            foreach (IDocumentBlock block in GetAllElements())
            {
                if (ct.IsCancellationRequested)
                    return;

                // When this toggle is set, blocks are still registered through GetAllElements, but
                // none are raised and anyBlocks stays false.
                if (!DebugFeatureToggle.DontDoubleCheckBlocksLength)
                {
                    // Blocks that need checking are raised at priority One; the others are paced
                    // with a 100 ms delay each.
                    if (block.NeedsCheck(false))
                    {
                        anyBlocks = true;
                        RaiseBlockChanged(block, BlockPriority.One, isDeleted: false);
                        // Let the queue process this request before moving on
                        await AutomationThread.Current.Yield();
                    }
                    else
                    {
                        await Task.Delay(100, ct);
                    }

                    if (ct.IsCancellationRequested)
                        return;

                    // Wait for any in-progress set-text operation to finish
                    while (_document.InProgressSetTextOperation is Task taskToWaitFor)
                    {
                        // The property is read again after each wait, so back-to-back operations
                        // are all waited out.
                        await taskToWaitFor.WithCancellation(ct);
                        await Task.Delay(100, ct);
                    }
                }

                if (ct.IsCancellationRequested)
                    return;
            }

            // anyBlocks is true when at least one block needed a check during this pass.
            OnAllBlocksChecked?.Invoke(this, anyBlocks);
        }

        /// <summary>
        /// Tears down the text hook, the token and the block list but keeps the document and
        /// debouncer, so Start can run again. Exceptions are logged, not thrown.
        /// </summary>
        public void Stop()
        {
            AutomationThread.Current.VerifyAccess();

            try
            {
                _stopped = true;
                if (_document != null)
                {
                    _document.TextChanged -= OnDocumentTextChanged;
                }

                // Nulling after Cancel lets Start run again and makes CheckAllBlocksImpl and
                // ProcessQueuedChangesAsync return early.
                _cts?.Cancel();
                _cts = null;

                _vDoc?.Clear();
            }
            catch (Exception e)
            {
                CalnoVex.GlobalExceptionHandler.LogError(e);
            }
        }

        public int TotalBlocks()
        {
            // Enumerates the entire paragraph collection on each call.
            return _document.Paragraphs.Count();
        }

        public int KnownBlocks()
        {
            return _vDoc.Count;
        }

        /// <summary>
        /// Always false in this wrapper.
        /// </summary>
        public bool TooLongForRealtime()
        {
            return false;
        }

        /// <summary>
        /// This queue is used for performance reasons when the change detection happens slowly
        /// either because the document is worked on remotely, like Google Docs or because
        /// the APIs used to detect changes are slow.  In particular, we may need to scan the
        /// document to detect which paragraphs have changed and we want that to happen ahead of time.
        /// </summary>
        public void AddQueuedChange(IRange para, BlockPriority priority)
        {
            // Hot path: This method can be called very frequently so avoid
            // expensive allocations or COM calls.

            UIARange uiaRange = ((UIARange)para).Clone();
            // Collapsing keeps only a position; the paragraph around it is resolved later by
            // GetParagraphRange when the queue is processed.
            uiaRange.Collapse(RangeEndpoint.Start);
            // We can't dispose the range here because we will need it later

            _changesToCheck.Enqueue(uiaRange);
        }

        /// <summary>
        /// Drains ranges in order, and the using disposes each dequeued range even when it is
        /// skipped. ObjectDisposedException moves on to the next item, while cancellation stops the
        /// loop and leaves the rest queued for a later call.
        /// </summary>
        public async Task ProcessQueuedChangesAsync()
        {
            if (_cts is null)
            {
                // After we've been disconnected we don't do anything
                return;
            }
            CancellationToken ct = _cts.Token;

            while (_changesToCheck.TryDequeue(out UIARange uiaRange))
            {
                using (uiaRange)
                {
                    try
                    {
                        if (!uiaRange.IsDisposed)
                        {
                            // The paragraph range goes to SetBlockChangedAsync, which either
                            // disposes it or hands it to a new block.
                            await SetBlockChangedAsync(uiaRange.GetParagraphRange(), ct);
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                        // Ignore in case the editor is closed
                    }
                    catch (OperationCanceledException)
                    {
                        // We're shutting down
                        break;
                    }

                    if (ct.IsCancellationRequested)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs its teardown once; IsDisposed is set even when teardown throws, and the fields are
        /// nulled so later null-conditional calls do nothing.
        /// </summary>
        public void Dispose()
        {
            AutomationThread.Current.VerifyAccess();

            if (IsDisposed)
                return;

            try
            {
                Stop();
                _userSettings.Changed -= OnUserSettingsChanged;

                _document?.Dispose();
                _document = null;
                _textChangeDebouncer?.Dispose();
                _textChangeDebouncer = null;
                _vDoc?.Dispose();
                _vDoc = null;
            }
            catch (Exception e)
            {
                CalnoVex.GlobalExceptionHandler.LogError(e);
            }
            finally
            {
                IsDisposed = true;
            }
        }

        public void MarkBlockAsChanged(IDocumentBlock block)
        {
            RaiseBlockChanged(block, (BlockPriority)(-1), false);
        }

        public void Update()
        {
            _document.Update();
        }

        /// <summary>
        /// Reset is raised through BeginInvoke on the text task runner, so handlers run there
        /// whichever thread raised Changed.
        /// </summary>
        private void OnUserSettingsChanged(object sender, EventArgs e)
        {
            TextTaskRunner.BeginInvoke(() =>
            {
                Reset?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
