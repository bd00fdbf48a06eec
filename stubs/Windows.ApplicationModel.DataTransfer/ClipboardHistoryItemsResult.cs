// Stand-in for WinRT's Windows.ApplicationModel.DataTransfer.ClipboardHistoryItemsResult, ClipboardHistoryItemsResultStatus
// and ClipboardHistoryItem (not available to net48 here).
using System.Collections.Generic;

namespace Windows.ApplicationModel.DataTransfer
{
    /// <summary>The clipboard history, most recent item first, or why it could not be read.</summary>
    public sealed class ClipboardHistoryItemsResult
    {
        internal ClipboardHistoryItemsResult(ClipboardHistoryItemsResultStatus status, IReadOnlyList<ClipboardHistoryItem> items)
        {
            Status = status;
            Items = items;
        }

        public ClipboardHistoryItemsResultStatus Status { get; }

        public IReadOnlyList<ClipboardHistoryItem> Items { get; }
    }

    public enum ClipboardHistoryItemsResultStatus
    {
        Success = 0,
        ClipboardHistoryDisabled = 2,
    }

    /// <summary>An item of the clipboard history.</summary>
    public sealed class ClipboardHistoryItem
    {
        private ClipboardHistoryItem()
        {
        }
    }
}
