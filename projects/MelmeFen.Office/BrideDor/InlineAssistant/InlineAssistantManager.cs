using System;
using System.Threading.Tasks;
using BrideDor.Utils;
using CalnoVex;
using ManagedOffice;
using MelmeFen.Utils;

namespace BrideDor.InlineAssistant
{
    /// <summary>
    /// The inline assistant in Word, which the Word add-in calls (WordAddIn, WordRibbon's "Create Snippet"): the twin of the
    /// desktop InlineAssistantManager (in ZallaFen), which reads other programs' editors through UI Automation. Here
    /// Word's selection is read and replaced through Word's object model, on Word's main thread (<see cref="TaskRunner"/>).
    /// </summary>
    public class InlineAssistantManager : InlineAssistantManagerBase
    {
        private InlineAssistantManager()
        {
        }

        public static InlineAssistantManager Instance { get; } = new InlineAssistantManager();

        protected override KeyboardHookManagerBase CreateKeyboardHookManager() => new KeyboardHookManager(GetActiveWindow);

        /// <summary>
        /// Selects the text typed before the caret in the active document window and types the content (as plain text) over it.
        /// </summary>
        protected override async void InsertContent(string searchText, string content)
        {
            try
            {
                await TaskRunner.Instance.InvokeAsync(() =>
                {
                    var win = GetActiveWindow();
                    if (win?.Window is ManagedWindow window)
                    {
                        using (var selection = window.Selection)
                        {
                            selection.Start -= searchText.Length;
                        }

                        // Word's editor types into its selection, which replaces the text selected above.
                        win.TextEditor.TypeText(TryConvertToPlainText(content, out var text) ? text : HtmlToText.ConvertHtml(content).Trim(), false, false);
                    }
                });
            }
            catch (Exception ex)
            {
                _ = GlobalExceptionHandler.LogError(ex, nameof(InsertContent));
            }
        }

        /// <summary>Word's selected text, read on Word's main thread; null without a selection.</summary>
        protected override Task<string> GetSelectedTextAsync()
        {
            return TaskRunner.Instance.InvokeAsync(() =>
            {
                using var selection = ManagedApplication.Current?.Selection;
                return selection != null && selection.End != selection.Start ? selection.Text : null;
            });
        }
    }
}
