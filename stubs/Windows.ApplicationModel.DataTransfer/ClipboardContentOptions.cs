// Stand-in for WinRT's Windows.ApplicationModel.DataTransfer.ClipboardContentOptions (not available to net48 here).
namespace Windows.ApplicationModel.DataTransfer
{
    /// <summary>Whether content put on the clipboard may go into the clipboard history and be synced to other devices.</summary>
    public sealed class ClipboardContentOptions
    {
        public bool IsAllowedInHistory { get; set; } = true;

        public bool IsRoamable { get; set; } = true;
    }
}
