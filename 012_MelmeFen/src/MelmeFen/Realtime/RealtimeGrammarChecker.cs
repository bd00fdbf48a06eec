/*
 * Runs real-time checking of an editor's paragraph blocks against a remote API and turns the
 * results into highlights. Wrapper events queue changed or newly visible blocks into a light
 * queue, and timer jobs created by Start drain it through ProcessQueue. ProcessBlockElementsAsync
 * reads block texts and serves cache hits directly. It joins the misses into one newline-separated
 * request, splits the returned tags back per block, caches them by text and applies them. After a
 * light result is applied the block is queued again in a heavy queue for a second pass. Start must
 * run before anything is queued, because the handlers ignore blocks while _ct is null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using Priority_Queue;
using CalnoVex;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Realtime.Scores;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Tags;
using PRITENOTextObjectModel;

namespace MelmeFen.Realtime {
    public class RealtimeGrammarChecker : ObservableObject, IDisposable {

        /// <summary>
        /// Passed as numberToRun to the timer jobs created in Start, so several ProcessQueue runs
        /// may draw on the same two queues.
        /// </summary>
        private readonly int NUM_QUEUE_PROCESSORS = 4;

        private readonly IRealtimeApi _api;
        private readonly IEditorWrapper _wrapper;
        private readonly string _documentName;
        private readonly IDocumentSettings _documentSettings;
        private readonly IUser _user;

        private readonly HighlightTagCache _tagCache;
        /// <summary>
        /// Results keyed by paragraph text and tag type, so two blocks with identical text share
        /// one light and one heavy entry.
        /// </summary>
        private readonly TagsCache _cache = new TagsCache();
        /// <summary>
        /// Timer jobs built in Start that call ProcessQueue; only Dispose releases them.
        /// </summary>
        private IDisposable _queueProcessors;
        
        /// <summary>
        /// Null means not started: Start creates it, Stop cancels and nulls it, and the block
        /// handlers check it before queueing anything.
        /// </summary>
        private CancellationTokenSource _ct;

        /// <summary>
        /// One instance is reused for every OnQueueBusy raise; its delegate computes progress at
        /// the moment a listener reads it.
        /// </summary>
        private readonly QueueBusyEventArgs _queueBusyArgs;

        /// <summary>
        /// Number of ProcessBlocksAsync calls still running; the one that brings it to zero decides
        /// whether OnQueueEmpty fires.
        /// </summary>
        private int _activeProcessors;

        /// <summary>
        /// Blocks waiting for their first (light) check; QueueBlock is the only path that fills it.
        /// </summary>
        private readonly BlockQueue _blockQueue = new BlockQueue();
        /// <summary>
        /// Blocks whose light result has been applied, waiting for the heavy pass; filled only from
        /// ProcessBlockElementsAsync.
        /// </summary>
        private readonly BlockQueue _blockQueueHeavy = new BlockQueue();

        /// <summary>
        /// Blocks already dequeued but still inside a batch, added to the queue counts so progress
        /// does not jump ahead while a request is pending.
        /// </summary>
        private int _heavyInFlight;
        private int _lightInFlight;

        // The _paused field in RealtimeGrammarChecker is used to control the pause state of the queue processing task.
        private bool _paused = false;

        /// <summary>
        /// Stays true until the first batch is processed; Restart returns early while it is true,
        /// so settings changes before any check cause no restart.
        /// </summary>
        private bool _neverProcessed = true;

        public RealtimeGrammarChecker(
        IEditorWrapper wrapper,
        string documentName,
        HighlightTagCache tagCache,
        IRealtimeApi api) {
            _wrapper = wrapper;
            _documentName = documentName;
            _tagCache = tagCache;
            _api = api;

            // The settings and user come from the tag cache's analysis context; their change
            // events are subscribed in Start and removed in Stop, not here.
            _documentSettings = tagCache.AnalysisContext.DocumentSettings;
            _user = tagCache.AnalysisContext.User;

            _wrapper.OnBlockChanged += WrapperBlockChanged;
            _wrapper.PropertyChanged += WrapperPropertyChanged;
            _wrapper.VisibleBlocksChanged += OnVisibleBlocksChanged;
            _wrapper.Reset += WrapperReset;

            _api.OnConnectionStatusChanged += HandleApiConnectionStatusChanged;

            // Busy fraction is one minus GetRemainingCheckPercentage, clamped so it never drops
            // below zero.
            _queueBusyArgs = new QueueBusyEventArgs(() => Math.Max(0.0, 1.0 - GetRemainingCheckPercentage()));
        }

        public IRealtimeApi Api => _api;
        
        public bool IsDocumentEmpty => _wrapper.IsDocumentEmpty;
        private ITaskRunner TextTaskRunner => _wrapper.TextTaskRunner;

        private void HandleApiConnectionStatusChanged(object sender, ConnectionStatus e) {
            OnConnectionStatusChanged?.Invoke(this, e);
        }

        private void OnDocumentSettingsChanged(object sender, EventArgs e) {
            // Restart touches the queues, caches and wrapper, so it is marshalled onto the text
            // task runner rather than run on the settings event's thread.
            TextTaskRunner.BeginInvoke(Restart);
        }

        private void OnUserIsPremiumChanged(object sender, IsPremiumChangedEventArgs e) {
            // Only an upgrade from non-premium to premium restarts checking; a downgrade leaves
            // current results in place.
            if (e.OldValue == false && e.NewValue == true) {
                TextTaskRunner.BeginInvoke(Restart);
            }
        }

        public event EventHandler OnQueueEmpty;
        public event EventHandler<ConnectionStatus> OnConnectionStatusChanged;
        public event EventHandler<QueueBusyEventArgs> OnQueueBusy;

        public void Start() {
            // Resuming after Pause only clears the flag and creates no new timer jobs;
            // ProcessQueue checks the flag on each loop pass.
            if (_paused) {
                _paused = false;
                return;
            }

            // Guard makes a second Start harmless while running and ensures handlers are
            // subscribed once per start.
            if (_ct == null) {
                _ct = new CancellationTokenSource();
                var ct = _ct.Token;

                // Both branches get the same name, interval, token and callback; only the job type
                // differs between Office hosts and others.
                if (PwaConfig.IsOffice) {
                    _queueProcessors = new MainThreadTimerJobs(
                        "Grammar Checker",
                        _documentName,
                        intervalMilliseconds: 1000,
                        ct,
                        t => ProcessQueue(t),
                        numberToRun: NUM_QUEUE_PROCESSORS);
                } else {
                    _queueProcessors = new TimerJobs(
                        "Grammar Checker",
                        _documentName, 
                        intervalMilliseconds: 1000,
                        ct,
                        t => ProcessQueue(t),
                        numberToRun: NUM_QUEUE_PROCESSORS);
                }

                // Word waits 1000 ms of idle time before the wrapper reports blocks; other
                // products use 1 ms.
                int idleTimeMilliseconds = PwaConfig.Product == SyvaVo.PRITENOProduct.Word ? 1000 : 1;
                _wrapper.Start(idleTimeMilliseconds);
                _documentSettings.Changed += OnDocumentSettingsChanged;
                _user.IsPremiumChanged += OnUserIsPremiumChanged;
            }
        }

        private async Task ProcessQueue(CancellationToken token) {
            // The queues and blocks are used from the text task runner, so the loop switches there
            // before dequeuing.
            await ThreadSwitcher.SwitchTo(TextTaskRunner, DispatcherPriority.Normal);

            // Order sets precedence: a single high-priority light block, then a single
            // high-priority heavy block, then a normal-priority light chunk (500), then any light
            // chunk (2000) processed as Low, then a heavy chunk (2000). The loop ends when nothing
            // can be dequeued, on pause or on cancellation.
            while (!_paused && !token.IsCancellationRequested) {
                if (_blockQueue.TryDequeue(BlockPriority.High, out var block, out var priority)) {
                    await SynchronizationContextHelper.WithUIContext(ProcessBlocksAsync(new[] { block }, isHeavy: false, priority, token));
                } else if (_blockQueueHeavy.TryDequeue(BlockPriority.High, out block, out priority)) {
                    await SynchronizationContextHelper.WithUIContext(ProcessBlocksAsync(new[] { block }, isHeavy: true, priority, token));
                } else if (_blockQueue.TryDequeueChunk(500, BlockPriority.Normal, out var blocks)) {
                    await SynchronizationContextHelper.WithUIContext(ProcessBlocksAsync(blocks, isHeavy: false, BlockPriority.Normal, token));
                } else if (_blockQueue.TryDequeueChunk(2000, out blocks)) {
                    await SynchronizationContextHelper.WithUIContext(ProcessBlocksAsync(blocks, isHeavy: false, BlockPriority.Low, token));
                } else if (_blockQueueHeavy.TryDequeueChunk(2000, out blocks)) {
                    await SynchronizationContextHelper.WithUIContext(ProcessBlocksAsync(blocks, isHeavy: true, BlockPriority.Low, token));
                } else {
                    break;
                }
            }
        }

        /// <summary>
        /// Process a set of blocks
        /// </summary>
        private async Task ProcessBlocksAsync(IDocumentBlock[] blocks, bool isHeavy, BlockPriority priority, CancellationToken token) {

            // Incremented before any await so the finally block pairs every increment with one
            // decrement even if processing throws.
            Interlocked.Increment(ref _activeProcessors);
            
            try {
                await SynchronizationContextHelper.WithUIContext(ProcessBlockElementsAsync(blocks, isHeavy, priority, token));

                await TextTaskRunner.Yield();
            } finally {
                // Only the last processor to finish raises OnQueueEmpty, and only if both queues
                // are empty and the run was not cancelled; the args are null.
                if (Interlocked.Decrement(ref _activeProcessors) == 0 && _blockQueue.IsEmpty && _blockQueueHeavy.IsEmpty && !token.IsCancellationRequested) {
                    OnQueueEmpty?.Invoke(this, null);
                }
            }
        }

        public void Pause() {
            // A batch already in progress still completes; ProcessQueue stops at its next loop
            // check.
            _paused = true;
        }

        public void Stop() {
            // Stop undoes the handler subscriptions made in Start, stops and disposes the wrapper,
            // and cancels the token; nulling _ct lets the block handlers ignore further events and
            // lets a later Start create a new token source.
            _documentSettings.Changed -= OnDocumentSettingsChanged;
            _user.IsPremiumChanged -= OnUserIsPremiumChanged;
        
            _wrapper.Stop();
            _wrapper.Dispose();
            _ct?.Cancel();
            _ct = null;
        }

        private void Restart() {
            // Nothing to redo before any block has been processed.
            if (_neverProcessed) {
                return;
            }

            if (_ct == null) {
                return; // not started
            }

            // Stopping the wrapper first prevents new blocks arriving while the light queue,
            // pending API requests and both caches are cleared; restarting with a 1 ms delay makes
            // the wrapper report blocks again for a fresh check.
            _wrapper.Stop();
            _blockQueue.Clear();
            _api.CancelPendingRequests();
            _cache.Clear();
            _tagCache.Clear();
            _wrapper.Start(initialDelayMilliseconds: 1);
        }

        private async void WrapperBlockChanged(object sender, BlockChangedEventArgs e) {
            // A deleted block is removed from both queues and its highlights dropped; other blocks
            // are queued only while the checker is started.
            if (e.IsDeleted) {
                _blockQueue.TryRemove(e.Block);
                _blockQueueHeavy.TryRemove(e.Block);

                RemoveTagsFromCache(e);
            } else if (_ct != null) {
                try {
                    await AddQueueBlockAsync(e.Block, e.Priority, _ct.Token);
                } catch (Exception exception) {
                    // The handler is async void, so failures from queueing are logged here instead
                    // of escaping to the event source.
                    GlobalExceptionHandler.LogError(exception);
                }
            }
        }

        private void WrapperPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Relays the wrapper's IsDocumentEmpty change under this object's property of the same
            // name.
            if (e.PropertyName == nameof(IsDocumentEmpty)) {
                RaisePropertyChanged(nameof(IsDocumentEmpty));
            }
        }

        private async void OnVisibleBlocksChanged(object sender, VisibleBlocksChangedEventArgs e) {
            if (_ct == null) { 
                return; 
            }

            // The token is read once, so a Stop during the loop still ends it through cancellation
            // even though _ct becomes null.
            var ct = _ct.Token;

            foreach (var block in e.VisibleBlocks) {
                if (ct.IsCancellationRequested) {
                    break;
                }

                // Only blocks never checked are queued, at Normal priority; checked ones keep
                // their highlights.
                if (block.NeverChecked) {
                    await SynchronizationContextHelper.WithUIContext(AddQueueBlockAsync(block, BlockPriority.Normal, ct));
                }
            }
        }

        private void WrapperReset(object sender, EventArgs e) {
            // Subject to the same guards as a settings-driven restart: no effect before the first
            // processed batch or before Start.
            Restart();
        }

        private void RemoveTagsFromCache(BlockChangedEventArgs blockChangedEventArgs) {
            _tagCache.RemoveBlock(blockChangedEventArgs.Block);
        }

        public void Check(bool checkAll) {
            // With checkAll true the queue is cleared and in-flight API requests cancelled; with
            // false nothing happens.
            if (checkAll) {
                ClearBlockQueue();
                _api.CancelPendingRequests();
            }
        }

        private async Task ProcessBlockElementsAsync(IDocumentBlock[] blockElements, bool isHeavy, BlockPriority priority, CancellationToken ct)
        {
            _neverProcessed = false;
            
            if (isHeavy) {
                // The batch is counted as in flight until the finally block subtracts the same
                // length, keeping progress steady while the request runs.
                Interlocked.Add(ref _heavyInFlight, blockElements.Length);
            } else {
                Interlocked.Add(ref _lightInFlight, blockElements.Length);
            }

            try {
                _wrapper.Update();
                List<string> texts = new List<string>(blockElements.Length);
                List<ApiTextFormatting[]> paraFormattings = new List<ApiTextFormatting[]>(blockElements.Length);
                List<IDocumentBlock> blocksToCheck = new List<IDocumentBlock>(blockElements.Length);
                // texts, paraFormattings and blocksToCheck stay index-aligned; a block disposed
                // while its info is read is skipped by the exception filter, while other errors
                // reach the outer catch and fail the whole batch.
                foreach (var blockElement in blockElements.Where(x => !x.IsDisposed)) {
                    try {
                        var info = await SynchronizationContextHelper.WithUIContext(blockElement.GetInfoAsync(ct));

                        texts.Add(info.Text);
                        paraFormattings.Add(info.Formatting);
                        blocksToCheck.Add(blockElement);
                        await TextTaskRunner.Yield();
                        if (ct.IsCancellationRequested) {
                            return;
                        }
                    } catch when (blockElement.IsDisposed) {
                        // ignore
                    }
                }

                if (ct.IsCancellationRequested) {
                    return;
                }

                // Walks backwards so RemoveAt(i) only shifts entries already visited. Each cache
                // hit is applied at once and removed from the three lists, leaving only misses for
                // the request.
                for (int i = texts.Count - 1; i >= 0; i--) {
                    var cacheRes = _cache.Get(texts[i], isHeavy ? TagType.Heavy : TagType.Light);

                    if (cacheRes != null) {
                        if (ct.IsCancellationRequested) {
                            return;
                        }

                        var blockElement = blocksToCheck[i];
                        // A block disposed here is not removed from the lists; the later loop
                        // skips disposed blocks when applying results.
                        if (blockElement.IsDisposed) {
                            continue;
                        }
                        try {
                            await SynchronizationContextHelper.WithUIContext(
                                ApplyHighlightsAsync(
                                    blockElement,
                                    texts[i],
                                    IsListItem(paraFormattings[i]),
                                    cacheRes,
                                    _blockQueue.Count + _blockQueueHeavy.Count,
                                    ct));

                            // A light result is followed by a heavy pass at the same priority; a
                            // heavy result is not queued again.
                            if (!isHeavy) {
                                _blockQueueHeavy.Enqueue(blockElement, priority);
                            }
                        } catch when (blockElement.IsDisposed) {
                            // ignore
                        }
                        
                        texts.RemoveAt(i);
                        paraFormattings.RemoveAt(i);
                        blocksToCheck.RemoveAt(i);
                    }
                }
                
                if (blocksToCheck.Any()) {
                    // Each text is followed by "\n", and its formatting ranges are shifted by
                    // where it starts. For "ab" and "cde", the second starts at offset 3, so its
                    // range 0–2 becomes 3–5.
                    StringBuilder combinedText = new StringBuilder();
                    List<ApiTextFormatting> combinedFormatting = new List<ApiTextFormatting>();

                    for (int i = 0; i < blocksToCheck.Count; i++) {
                        int offset = combinedText.Length;
                        combinedText.Append(texts[i] + "\n");
                        combinedFormatting.AddRange(
                            paraFormattings[i].Select(x =>
                                    new ApiTextFormatting(x.Start + offset, x.End + offset, x.FormattingType, x.ListIndex, x.ItemIndex, x.HeadingStyle, x.ItemLabel, x.RowIndex, x.ColIndex)));
                    }

                    CheckResult result = null;
                    try {
                        // The request uses the language of the first block for the whole batch,
                        // plus the document's writing style and type; cancellation or disposal
                        // leaves result null.
                        result = await SynchronizationContextHelper.WithUIContext(
                            Task.Run(async () => await _api.CheckAsync(combinedText.ToString(), isHeavy, combinedFormatting.ToArray(), _documentSettings.WritingStyle, _documentSettings.DocumentType, blocksToCheck[0].GetLanguage()), ct).WithCancellation(ct));
                    } catch (OperationCanceledException) {
                        // ignore: handled below
                    } catch (ObjectDisposedException) {
                        // ignore
                    }
                    
                    // A cancelled request also leaves result null and takes this branch, so its
                    // blocks are marked as failed too.
                    if (result == null) {
                        foreach (var block in blocksToCheck.Where(x => !x.IsDisposed)) {
                            block.SetCheckFailed();
                        }

                        return; // Not cancelled but failed request
                    } else if (ct.IsCancellationRequested) {
                        return;
                    }

                    // startOffset tracks where each block's text begins in the combined request,
                    // measured in text elements.
                    var startOffset = 0;

                    for (int i = 0; i < blocksToCheck.Count; i++) {
                        if (ct.IsCancellationRequested) {
                            return;
                        }
                        var blockElement = blocksToCheck[i];
                        if (blockElement.IsDisposed) {
                            continue;
                        }

                        // Tags lying entirely within the block's window are kept and moved to
                        // block-relative positions. With texts "ab" and "cde", the second window
                        // is 3–6, so a tag at 4–5 becomes 1–2.
                        var tags = result.Tags.Where(
                            x => x.StartPos >= startOffset && x.EndPos <= startOffset + texts[i].GetLengthInTextElements()).ToList();
                        foreach (var tag in tags) {
                            tag.AdjustPositionOfUnderlyingTag(tag.StartPos - startOffset, tag.EndPos - startOffset);
                        }

                        // Paragraph stats are taken by index i, which matches the order texts were
                        // sent after cache hits were removed; missing stats give null.
                        var stats = result.Stats?.ByParagraph?.ElementAtOrDefault(i);
                        var cacheValue = new TagResult(tags, stats);
                        // Must be cached before ApplyHighlightsAsync, which reads the light and
                        // heavy entries back from the cache by text and applies nothing without a
                        // light entry.
                        _cache.Set(texts[i], isHeavy ? TagType.Heavy : TagType.Light, cacheValue);

                        if (blockElement.IsDisposed) {
                            continue;
                        }
                        try {
                            await SynchronizationContextHelper.WithUIContext(
                                ApplyHighlightsAsync(
                                    blockElement,
                                    text: texts[i],
                                    IsListItem(paraFormattings[i]),
                                    new TagResult(tags, stats),
                                    _blockQueue.Count + _blockQueueHeavy.Count,
                                    ct));

                            if (!isHeavy) {
                                _blockQueueHeavy.Enqueue(blockElement, priority);
                            }
                        } catch {
                            // ignore
                        }

                        // The +1 steps over the "\n" appended after each text.
                        startOffset = startOffset + texts[i].GetLengthInTextElements() + 1;

                    }
                }

                if (ct.IsCancellationRequested) {
                    return;
                }

                // Reports progress after every batch that was not cancelled.
                OnQueueBusy?.Invoke(this, _queueBusyArgs);
            } catch (Exception) {
                // Any other failure marks every remaining block of the original batch as failed,
                // including cache hits already applied.
                foreach (var item in blockElements.Where(x => !x.IsDisposed)) {
                    item.SetCheckFailed();
                }
            } finally {
                if (isHeavy) {
                    // Reverses the in-flight increment on every exit path, including the early
                    // returns on cancellation.
                    Interlocked.Add(ref _heavyInFlight, -blockElements.Length);
                } else {
                    Interlocked.Add(ref _lightInFlight, -blockElements.Length);
                }
            }
        }

        private double GetRemainingCheckPercentage() {
            // Light work is weighted 2 and heavy work 1 against a total of twice the block count.
            // With total 10, KnownBlocks 4, 2 light and 3 heavy pending: (6·2 + 2·2 + 3)/20 =
            // 0.95, so the busy fraction is 0.05.
            var totalBlocks = _wrapper.TotalBlocks();
            var checkedBlocks = totalBlocks - _wrapper.KnownBlocks();
            var queuedLightBlocks = _blockQueue.Count + _lightInFlight;
            var queuedHeavyBlocks = _blockQueueHeavy.Count + _heavyInFlight;
            return (checkedBlocks * 2 + queuedLightBlocks * 2 + queuedHeavyBlocks) / (totalBlocks * 2.0);
        }

        /// <summary>
        /// True if any formatting range is a list item; an empty array gives false.
        /// </summary>
        internal static bool IsListItem(ApiTextFormatting[] formatting) => Array.FindIndex(formatting, x => x.FormattingType == ApiTextFormatting.FormattingTypeEnum.ListItem) >= 0;

        private bool TagOverlaps(IExtendedDocTag outer, IExtendedDocTag tag) {
            // True when either end of tag falls inside outer, bounds inclusive; a tag that
            // encloses outer with both ends outside it returns false.
            return (outer.StartPos <= tag.StartPos && outer.EndPos >= tag.StartPos) || (outer.StartPos <= tag.EndPos && outer.EndPos >= tag.EndPos);
        }

        private async Task ApplyHighlightsAsync(IDocumentBlock blockElement, string text, bool isListItem, TagResult tags, int remainingRequests, CancellationToken ct) {
            // Highlights are built from both cache entries for the text, so nothing is applied
            // until a light result is cached.
            var light = _cache.Get(text, TagType.Light);

            if (light != null) {
                var list = new List<IExtendedDocTag>(light.Tags);
                var heavy = _cache.Get(text, TagType.Heavy);
                var removedOverlappingTags = false;
                if (heavy != null) {
                    // Heavy tags overlapping any light tag are dropped unless that light tag's
                    // Report is "allconsistency"; the removal flag tells MergeStats to recount
                    // category stats.
                    var heavyTags = heavy.Tags.Where(x => light.Tags.All(y => !TagOverlaps(y, x) || y.Report == "allconsistency")).ToArray();
                    removedOverlappingTags = heavyTags.Length < heavy.Tags.Count;

                    list.AddRange(heavyTags);
                }
                
                var combinedStats = MergeStats(light.Stats, heavy?.Stats, list, removedOverlappingTags);

                // heavy == null is passed so the tag cache can tell whether only the light pass
                // has finished.
                await _tagCache.ApplyHighlightsAsync(blockElement, list.ToArray(), text, isListItem, combinedStats, t => { }, _api, true, heavy == null, ct);
            }
        }


        private Dictionary<string, ApiTextStat> MergeStats(Dictionary<string, ApiTextStat> light, Dictionary<string, ApiTextStat> heavy, List<IExtendedDocTag> tags, bool removedOverlappingTags) {

            // The light stats are returned as they are when either side is missing or the heavy
            // side has no stats.
            if (light == null || heavy == null || heavy.Count == 0) {
                return light;
            }

            // A copy, so the cached light dictionary is not changed by the merge.
            var merged = new Dictionary<string, ApiTextStat>(light);

            // A heavy stat is merged into lightStat.Clone() rather than into the cached light
            // stat; a stat only in heavy is added as is.
            void MergeStat(Dictionary<string, ApiTextStat> f, Dictionary<string, ApiTextStat> merged, ApiTextStat statInHeavy) {
                var statname = statInHeavy.StatType;
                if (f.TryGetValue(statname, out var lightStat)) {
                    var mergedStat = lightStat.Clone();
                    mergedStat.Merge(statInHeavy);
                    merged[statname] = mergedStat;
                } else {
                    merged[statname] = statInHeavy;
                }
            }

            void ChangeValue(Dictionary<string, ApiTextStat> stats, ApiTextStat stat, double newValue) {
                // Replaces the entry only when the value actually changes, using WithValue to
                // build the new stat.
                if (stat.Value != newValue) {
                    stats[stat.StatType] = stat.WithValue(newValue);
                }
            }

            // Averages Grammar and Spelling, counting a missing one as 0: Grammar 3 and Spelling 1
            // give 2; Grammar 4 alone gives 2.
            double CalculateCoreScore(Dictionary<string, ApiTextStat> stats) {
                var core = 0.0;
                if (stats.TryGetValue("Grammar", out var grammar)) {
                    core += grammar.Value;
                }
                if (stats.TryGetValue("Spelling", out var spelling)) {
                    core += spelling.Value;
                }

                return core / 2;
            }

            if (!removedOverlappingTags) {
                foreach (var statInHeavy in heavy.Values) {
                    MergeStat(light, merged, statInHeavy);
                }
            } else {
                // When overlapping heavy tags were dropped, a heavy stat with tag categories is
                // reset to the number of final tags in those categories, replacing any light stat
                // of the same type; stats without categories are merged as usual.
                foreach (var statInHeavy in heavy.Values) {
                    var categories = statInHeavy.RealtimeTagsCategories;
                    if (categories.Length > 0) {
                        var tagscore = tags.Count(x => categories.Contains(x.Category));
                        ChangeValue(merged, statInHeavy, tagscore);
                    } else {
                        MergeStat(light, merged, statInHeavy);
                    }
                }
            }
            

            // Recomputed last so it reflects the merged Grammar and Spelling values.
            if (merged.TryGetValue("GrammarSpelling", out var coreStat)) {
                ChangeValue(merged, coreStat, CalculateCoreScore(merged));
            }

            return merged;
        }

        private async Task AddQueueBlockAsync(IDocumentBlock block, BlockPriority priority, CancellationToken ct) {
            var ok = false;
            try {
                // The block is marked as checking before it is queued; a disposed block's
                // exception is swallowed and it is not queued, while other errors reach the
                // caller.
                await SynchronizationContextHelper.WithUIContext(block.SetCheckingAsync(ct));
                ok = true;
            } catch (ObjectDisposedException) when (block.IsDisposed) {
                // ignore
            }

            if (ok) {
                QueueBlock(block, priority);
            }
        }

        private void QueueBlock(IDocumentBlock block, BlockPriority priority) {
            // Raised before queueing so listeners see the checker as busy as soon as a block
            // arrives.
            OnQueueBusy?.Invoke(this, _queueBusyArgs);

            // A block already queued keeps a single entry; its priority only moves to a
            // numerically smaller value, never a larger one.
            if (_blockQueue.TryGetPriority(block, out var oldPriority)) {
                if (oldPriority > priority) {
                    _blockQueue.UpdatePriority(block, priority);
                }
            } else {
                _blockQueue.Enqueue(block, priority);
            }
        }

        private void ClearBlockQueue() {
        }

        public void Dispose() {
            // Cancels before disposing the timer jobs so running ProcessQueue loops see
            // cancellation; after Stop, _ct is already null and both token steps do nothing.
            _ct?.Cancel();

            _queueProcessors?.Dispose();
            _queueProcessors = null;

            _ct?.Dispose();
            _ct = null;

            if (_api != null) {
                _api.OnConnectionStatusChanged -= HandleApiConnectionStatusChanged;
            }
        }

        public void RemoveSimilarFromCache(IExtendedDocTag tag) {
            // Only the text-keyed result cache is changed; highlights already in the tag cache are
            // left as they are.
            _cache.RemoveSimilarFromCache(tag);
        }

        public void RemoveFromCache(IExtendedDocTag tag) {
            _cache.RemoveFromCache(tag);
        }

        public bool QueueEmpty() {
            // Counts only queued blocks; a batch still in flight does not make this false.
            return _blockQueue.IsEmpty && _blockQueueHeavy.IsEmpty;
        }

        public void AddQueuedChanged(IRange para, BlockPriority priority) {
            // Queued changes are held by the wrapper until ProcessQueuedChangesAsync; blocks it
            // reports as changed come back through WrapperBlockChanged.
            _wrapper.AddQueuedChange(para, priority);
        }
        public Task ProcessQueuedChangesAsync() {
            return _wrapper.ProcessQueuedChangesAsync();
        }

        public void MarkBlockAsChanged(IDocumentBlock block) {
            _wrapper.MarkBlockAsChanged(block);
        }
    }
}
