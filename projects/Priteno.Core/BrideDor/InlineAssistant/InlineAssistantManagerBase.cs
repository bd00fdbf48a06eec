using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrideDor.PritenoService;
using BrideDor.Utils;
using BrideDor.Views.PopupWindow;
using CalnoVex;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using TelroRia.SDK.Model;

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
        private static readonly Regex Word = new Regex(@"[\p{L}\p{Nd}]+");

        private Func<IOverlaidWindow> _getActiveWindow;
        private KeyboardHookManagerBase _keyboardHookManager;
        private readonly object _snippetLock = new object();
        private string _snippetStartCharacter;

        /// <summary>
        /// Starts the inline assistant: its keyboard hook manager begins watching the keys pressed in the window that
        /// <paramref name="getActiveWindow"/> gives (null when no document editor has the focus), and the snippet handler
        /// is registered while the user has the snippets feature (see <see cref="UpdateSnippetHandler"/>).
        /// </summary>
        public void Initialize(Func<IOverlaidWindow> getActiveWindow)
        {
            _getActiveWindow = getActiveWindow;
            _keyboardHookManager = CreateKeyboardHookManager();
            _keyboardHookManager.BeginHook();
            AuthenticationService.Current.User.DetailsChanged += (s, e) => UpdateSnippetHandler();
            Task.Run(UpdateSnippetHandler);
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
        /// Removes the inline assistant's snippet items from the editor's context menus. The inline assistant adds none (Word's
        /// "Create Snippet" items are the ribbon XML's), so there is nothing to remove.
        /// </summary>
        public void RemoveSnippetContextMenuItems()
        {
        }

        /// <summary>
        /// Makes a snippet of the text selected in the focused editor and adds it through the API: its content is the text,
        /// its name (the shortcut typed after the start character) the text's first word. Nothing is made without a selection.
        /// </summary>
        public async Task CreateSnippetFromSelectionAsync()
        {
            try
            {
                var text = (await GetSelectedTextAsync())?.Trim();
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }

                var snippet = new SnippetFolderItemModel { Name = Word.Match(text).Value, Content = text };
                await Task.Run(() => PwaApiFactory.SnippetFolderApi().AddItemsAsync(new List<SnippetFolderItemModel> { snippet }));
            }
            catch (Exception ex)
            {
                _ = GlobalExceptionHandler.LogError(ex, nameof(CreateSnippetFromSelectionAsync));
            }
        }

        /// <summary>
        /// The text selected in the focused editor, or null. Only Word offers "Create Snippet" (its ribbon), so only Word's
        /// manager reads a selection.
        /// </summary>
        protected virtual Task<string> GetSelectedTextAsync() => Task.FromResult<string>(null);

        /// <summary>
        /// Registers a <see cref="SnippetShortcutHandler"/> for the user's start character while the user has the snippets
        /// feature, and removes it when the feature or the start character goes. Runs on a worker thread (reading the user's
        /// details may ask the server); the handler and its popup window are made on the UI thread.
        /// </summary>
        private void UpdateSnippetHandler()
        {
            var user = AuthenticationService.Current.User;
            var startCharacter = user.HasFeature(SnippetShortcutHandler.Feature) ? user.Details?.SnippetStartCharacter : null;
            lock (_snippetLock)
            {
                if (startCharacter == _snippetStartCharacter)
                {
                    return;
                }

                _snippetStartCharacter = startCharacter;
            }

            TaskRunner.Instance.BeginInvoke(() =>
            {
                KeyboardHooker.RemoveHandler(SnippetShortcutHandler.Feature);
                if (!string.IsNullOrEmpty(startCharacter))
                {
                    var handler = new SnippetShortcutHandler(startCharacter, SnippetShortcutHandler.KeyText, PwaApiFactory.SnippetFolderApi,
                        InsertContent, action => TaskRunner.Instance.BeginInvoke(action));
                    _ = new SnippetsPopupWindow(handler.ViewModel);
                    KeyboardHooker.AddHandler(handler);
                }
            });
        }
    }
}
