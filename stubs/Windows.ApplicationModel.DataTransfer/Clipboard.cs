// Stand-in for WinRT's Windows.ApplicationModel.DataTransfer.Clipboard (not available to net48 here). The content goes on the
// Win32 clipboard through Windows Forms (so the calling thread must be STA, as for WinRT's). Win32 has no API for the clipboard
// history, so the history reports itself disabled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Windows.ApplicationModel.DataTransfer
{
    public static class Clipboard
    {
        // The registered formats by which Windows learns that content must stay out of the history and the cloud clipboard.
        private const string CanIncludeInClipboardHistory = "CanIncludeInClipboardHistory";
        private const string CanUploadToCloudClipboard = "CanUploadToCloudClipboard";

        /// <summary>
        /// Puts the package's HTML and text on the clipboard. Returns false when the clipboard could not be opened
        /// (another program holds it) or the calling thread is not STA.
        /// </summary>
        public static bool SetContentWithOptions(DataPackage content, ClipboardContentOptions options)
        {
            var data = new DataObject();
            if (content.HtmlFormat != null)
            {
                data.SetData(DataFormats.Html, content.HtmlFormat);
            }
            if (content.Text != null)
            {
                data.SetData(DataFormats.UnicodeText, content.Text);
            }
            if (options != null && !options.IsAllowedInHistory)
            {
                data.SetData(CanIncludeInClipboardHistory, new MemoryStream(BitConverter.GetBytes(0)));
            }
            if (options != null && !options.IsRoamable)
            {
                data.SetData(CanUploadToCloudClipboard, new MemoryStream(BitConverter.GetBytes(0)));
            }

            try
            {
                System.Windows.Forms.Clipboard.SetDataObject(data, true);
                return true;
            }
            catch (Exception e) when (e is ExternalException || e is ThreadStateException)
            {
                return false;
            }
        }

        /// <summary>Always false: Win32 offers no access to the clipboard history.</summary>
        public static bool IsHistoryEnabled() => false;

        /// <summary>Reports <see cref="ClipboardHistoryItemsResultStatus.ClipboardHistoryDisabled"/> with no items.</summary>
        public static Task<ClipboardHistoryItemsResult> GetHistoryItemsAsync()
        {
            return Task.FromResult(new ClipboardHistoryItemsResult(ClipboardHistoryItemsResultStatus.ClipboardHistoryDisabled, new List<ClipboardHistoryItem>()));
        }

        /// <summary>Never reached (there are no history items); throws.</summary>
        public static void SetHistoryItemAsContent(ClipboardHistoryItem item)
        {
            throw new NotSupportedException("The clipboard history is not available.");
        }
    }
}
