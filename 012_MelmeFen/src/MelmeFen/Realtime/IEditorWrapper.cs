/*
 * Contract for realtime checking over an editor's document blocks. It is started after an initial
 * delay and stopped, accepts queued paragraph changes with a priority, and processes them
 * asynchronously. It raises events for changed blocks, all blocks checked, visible-block changes
 * and resets, and reports block counts and property changes.
 */
using System;
using System.ComponentModel;
using MelmeFen.HighlightsOverlay;
using PRITENOTextObjectModel;

namespace MelmeFen.Realtime
{
    public interface IEditorWrapper : INotifyPropertyChanged, IDisposable
    {
        bool IsDocumentEmpty { get; }

        event EventHandler<BlockChangedEventArgs> OnBlockChanged;
        event EventHandler<bool> OnAllBlocksChecked;
        event EventHandler<VisibleBlocksChangedEventArgs> VisibleBlocksChanged;
        event EventHandler Reset;

        void Start(int initialDelayMilliseconds);
        void Stop();
        int TotalBlocks();
        int KnownBlocks();
        bool TooLongForRealtime();
        void AddQueuedChange(IRange para, BlockPriority priority);
        System.Threading.Tasks.Task ProcessQueuedChangesAsync();
        void MarkBlockAsChanged(IDocumentBlock block);
        ITaskRunner TextTaskRunner { get; }
        void Update();
    }
}
