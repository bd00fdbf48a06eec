using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrideDor.Utils;
using MelmeFen.HighlightsOverlay;

namespace BrideDor.InlineAssistant
{
    /// <summary>
    /// The inline assistant: watches the keyboard of the focused document editor for its shortcuts and inserts their content
    /// there. The app (and the Word add-in) calls <see cref="Initialize"/> once, with the way to find the focused window.
    /// </summary>
    public abstract class InlineAssistantManagerBase
    {
        // The tags of content that has no formatting beyond its paragraphs and line breaks.
        private static readonly Regex PlainTag = new Regex(@"^</?(html|body|p|div|br)\s*/?>$", RegexOptions.IgnoreCase);
        private static readonly Regex Tag = new Regex(@"<[^>]*>");

        private Func<IOverlaidWindow> _getActiveWindow;
        private KeyboardHookManagerBase _keyboardHookManager;

        /// <summary>
        /// Starts the inline assistant: its keyboard hook manager begins watching the keys pressed in the window that
        /// <paramref name="getActiveWindow"/> gives (null when no document editor has the focus).
        /// </summary>
        public void Initialize(Func<IOverlaidWindow> getActiveWindow)
        {
            _getActiveWindow = getActiveWindow;
            _keyboardHookManager = CreateKeyboardHookManager();
            _keyboardHookManager.BeginHook();
        }

        /// <summary>The document editor window that has the focus, or null (also before <see cref="Initialize"/>).</summary>
        protected IOverlaidWindow GetActiveWindow() => _getActiveWindow?.Invoke();

        protected abstract KeyboardHookManagerBase CreateKeyboardHookManager();

        /// <summary>Replaces the <paramref name="searchText"/> just typed before the caret with <paramref name="content"/> (text or HTML).</summary>
        protected abstract void InsertContent(string searchText, string content);

        /// <summary>
        /// Gets content as plain text when it carries no formatting: text without tags is taken as it is; HTML whose only tags
        /// are html, body, p, div and br, without attributes, is converted with <see cref="HtmlToText.ConvertHtml"/> and trimmed.
        /// Returns false for any other HTML, which must be pasted to keep its formatting.
        /// </summary>
        protected static bool TryConvertToPlainText(string content, out string plainText)
        {
            content ??= string.Empty;
            foreach (Match tag in Tag.Matches(content))
            {
                if (!PlainTag.IsMatch(tag.Value))
                {
                    plainText = null;
                    return false;
                }
            }

            plainText = Tag.IsMatch(content) ? HtmlToText.ConvertHtml(content).Trim() : content;
            return true;
        }

        /// <summary>
        /// Removes the inline assistant's snippet items from the editor's context menus. The inline assistant adds none
        /// (snippets have no store here: the API's SnippetFolderItemModel has no members and ISnippetFolderApi no client),
        /// so there is nothing to remove.
        /// </summary>
        public void RemoveSnippetContextMenuItems()
        {
        }

        /// <summary>
        /// Makes a snippet of the selection in the focused editor. Snippets have no store here (see
        /// <see cref="RemoveSnippetContextMenuItems"/>), so no snippet is made.
        /// </summary>
        public Task CreateSnippetFromSelectionAsync() => Task.CompletedTask;
    }
}
