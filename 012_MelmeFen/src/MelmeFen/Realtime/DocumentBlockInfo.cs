/*
 * Holds a block's text with its formatting array; both references are stored as passed and exposed
 * read-only.
 */
using MelmeFen.Realtime.ApiClasses;

namespace MelmeFen.Realtime
{
    public class DocumentBlockInfo
    {
        public DocumentBlockInfo(string text, ApiTextFormatting[] formatting)
        {
            Text = text;
            Formatting = formatting;
        }

        public string Text { get; }
        public ApiTextFormatting[] Formatting { get; }
    }
}
