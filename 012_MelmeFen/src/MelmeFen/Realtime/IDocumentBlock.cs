using System;
using System.Threading;
using System.Threading.Tasks;
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Utils;

namespace MelmeFen.Realtime
{
    /// <summary>
    /// IDocumentBlock is intended as a block (or paragraph) inside a document and has features related to that block. These are used by the realtime to retrieve information about that block and provide
    /// information about its change history.
    /// </summary>
    public interface IDocumentBlock : IDisposable, IDocumentRange, IComparable<IDocumentBlock>
    {
        Task<bool> ChangedSinceLastCheckAsync(CancellationToken ct);

        ApiTextFormatting[] GetFormatting(int length);

        Task<DocumentBlockInfo> GetInfoAsync(CancellationToken ct);
        ApiLanguageEnum GetLanguage();
        void SetCheckFailed();
        Task SetCheckingAsync(CancellationToken ct);

        /// <summary>
        /// If we have already checked an identical string then there is no need to check again, which will provide a result of NoChange, and also remove the SetChecking with an empty list of error/tags
        /// </summary>
        bool NeedsCheck(bool revisionsChanged);

        void SetList(IDocumentList newList);

        void GetEndpoints(out int start, out int end);

        bool CanGetEndpoints { get; }
        bool IsEmpty { get; }
        event EventHandler Disposed;
        bool IsDisposed { get; }
        bool NeverChecked { get; }
        int LastCheckLength { get; }
    }
}
