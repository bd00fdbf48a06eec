using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;

namespace Priteno.Tests
{
    /// <summary>A document block with fixed endpoints, for the tests of the realtime check.</summary>
    internal class FakeBlock : IDocumentBlock
    {
        private readonly int _start;
        private readonly int _end;

        public FakeBlock(int start, int end)
        {
            _start = start;
            _end = end;
        }

        /// <summary>The paragraph's text, for the blocks that are checked.</summary>
        public string Text { get; set; }
        public bool ThrowOnEndpoints { get; set; }
        public bool IsEmpty { get; set; }
        public bool IsDisposed { get; private set; }
        public IDocumentList List { get; private set; }
        public bool CanGetEndpoints => !ThrowOnEndpoints;
        public bool NeverChecked => true;
        public int LastCheckLength => 0;
        public event EventHandler Disposed;

        public void GetEndpoints(out int start, out int end)
        {
            if (ThrowOnEndpoints)
                throw new InvalidOperationException();
            start = _start;
            end = _end;
        }

        public void SetList(IDocumentList newList) => List = newList;
        public int GetStart() => _start;
        public int CompareStart(IDocumentRange targetRange) => _start.CompareTo(targetRange.GetStart());
        public int CompareTo(IDocumentBlock other) => CompareStart(other);

        public void Dispose()
        {
            IsDisposed = true;
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        public Task<bool> ChangedSinceLastCheckAsync(CancellationToken ct) => throw new NotSupportedException();
        public ApiTextFormatting[] GetFormatting(int length) => new ApiTextFormatting[0];
        public Task<DocumentBlockInfo> GetInfoAsync(CancellationToken ct) => Task.FromResult(new DocumentBlockInfo(Text, new ApiTextFormatting[0]));
        public ApiLanguageEnum GetLanguage() => ApiLanguageEnum.EnUS;
        public void SetCheckFailed() => throw new NotSupportedException();
        public Task SetCheckingAsync(CancellationToken ct) => Task.FromResult(0);
        public bool NeedsCheck(bool revisionsChanged) => throw new NotSupportedException();
        public IOfficeRange GetRange(int tagStartPosInDoc, int tagEndPosInDoc, Color tagColor = default, string tagText = null) => throw new NotSupportedException();
        public Task<ITextOffsetMap> GetTextOffsetMapAsync(CancellationToken ct) => throw new NotSupportedException();
        public Task<string> GetTextAsync(CancellationToken ct) => Task.FromResult(Text);
        public Task<string> GetCurrentTextAsync() => throw new NotSupportedException();
    }
}
