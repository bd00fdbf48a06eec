/*
 * Replaces the trigger text typed for the inline assistant with generated content in the active
 * editor. InsertContent works on AutomationThread to extend the selection back over the trigger
 * text, in UIA or IA2 documents. It then switches to TaskRunner, sends a backspace to delete the
 * selection, and either types plain text or pastes HTML through the clipboard. After a paste it
 * restores the newest clipboard history item. Errors are logged, and the document is always
 * disposed.
 */
using IA2Text;
using Polly;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Windows.ApplicationModel.DataTransfer;
using AutomationCommon;
using BrideDor.Utils;
using PRITENOTextObjectModel;
using UIAText;
using UIAutomationClient;

namespace BrideDor.InlineAssistant
{
    public class InlineAssistantManager : InlineAssistantManagerBase
    {
        /// <summary>
        /// The private constructor makes Instance the only instance.
        /// </summary>
        private InlineAssistantManager()
        {
        }

        public static InlineAssistantManager Instance { get; } = new InlineAssistantManager();

        protected override KeyboardHookManagerBase CreateKeyboardHookManager() => new KeyboardHookManager(GetActiveWindow);

        protected override async void InsertContent(string searchText, string content)
        {
            IOverlaidWindow win;
            IDocument doc = null;

            try
            {
                await AutomationThread.Current.SwitchTo(DispatcherPriority.Send);

                win = GetActiveWindow();
                doc = win.GetDocument();

                if (doc is UIADocument uiadoc)
                {
                    using var selection = uiadoc.Selection;
                    // Moves the selection start back by the trigger length. For example, with the
                    // caret just after a 5-character trigger, the selection covers those 5
                    // characters, so the later backspace deletes them.
                    selection.MoveStart(-searchText.Length);
                    selection.Select();
                }
                else if (doc is IA2Document)
                {
                    // For IA2 documents, the selection is adjusted through the UIA text pattern of
                    // the focused element. Without a text pattern or a non-empty selection,
                    // nothing is selected before the backspace.
                    var automation = UIAHelper.CreateAutomation();
                    try
                    {
                        var focusedElement = automation.GetFocusedElement();
                        var textPattern = NativeUIAExtensions.GetCurrentPatternOrDefault<IUIAutomationTextPattern>(focusedElement, UIA_PatternIds.UIA_TextPatternId);
                        if (textPattern is not null)
                        {
                            var selection = textPattern.GetSelection();

                            if (selection is not null && selection.Length > 0)
                            {
                                var selectedRange = selection.GetElement(0);
                                // Only the first selection range is used. Its start moves back
                                // searchText.Length characters.
                                selectedRange.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, TextUnit.TextUnit_Character, -searchText.Length);
                                selectedRange.Select();
                            }
                        }
                    }
                    finally
                    {
                        automation.Dispose();
                    }
                }

                // Input simulation and clipboard work run on the TaskRunner thread at Send
                // priority.
                await TaskRunner.Instance.SwitchTo(DispatcherPriority.Send);

                InputHelper.TypeBackspace();

                var editorInfo = (IAutomationTextEditor)win.TextEditor;

                // Content that converts to plain text is typed directly, and the clipboard is left
                // alone.
                if (TryConvertToPlainText(content, out var plainText))
                {
                    TypeText(doc, plainText, editorInfo.EditorInfo);
                }
                else
                {
                    // This text serves both as the clipboard's text format and as the typing
                    // fallback.
                    var plainTextForTyping = HtmlToText.ConvertHtml(content).Trim();

                    if (editorInfo.EditorInfo.GetCanPasteHtml())
                    {
                        var htmlFormat = HtmlFormatHelper.CreateHtmlFormat(content);
                        var dataPackage = new DataPackage();
                        dataPackage.SetHtmlFormat(htmlFormat);
                        dataPackage.SetText(plainTextForTyping);
                        // Keeping the package out of clipboard history means the newest history
                        // item later restored is one recorded before this paste. IsRoamable false
                        // also stops it from syncing to other devices.
                        var options = new ClipboardContentOptions
                        {
                            IsAllowedInHistory = false,
                            IsRoamable = false
                        };

                        // If the clipboard rejects the package, the content is typed instead of
                        // pasted.
                        if (Clipboard.SetContentWithOptions(dataPackage, options))
                        {
                            editorInfo.Paste();
                            RestoreClipboardContent();
                        }
                        else
                        {
                            TypeText(doc, plainTextForTyping, editorInfo.EditorInfo);
                        }                        
                    }
                    else
                    {
                        TypeText(doc, plainTextForTyping, editorInfo.EditorInfo);
                    }
                }
            }
            catch (Exception exc)
            {
                CalnoVex.GlobalExceptionHandler.LogError(exc);
            }
            finally
            {
                // Runs after success or failure. doc stays null if the exception came before
                // GetDocument returned.
                doc?.Dispose();
            }
        }

        /// <summary>
        /// Types text through the IA2 document when available, otherwise through simulated input.
        /// </summary>
        static void TypeText(IDocument doc, string content, EditorInfo editorInfo)
        {
            if (doc is IA2Document ia2Doc)
            {
                ia2Doc.TypeText(content);
            }
            else
            {
                InputHelper.TypeText(content, editorInfo);
            }
        }

        /// <summary>
        /// Restores the most recent clipboard history item as the clipboard content.
        /// </summary>
        private static async Task RestoreClipboardContent()
        {
            await TaskRunner.Instance.Yield();

            // Setting clipboard content can fail intermittently, so it is retried.
            await Policy.Handle<Exception>().RetryAsync(3).ExecuteAndCaptureAsync(async () =>
            {
                // RetryAsync(3) allows one attempt plus three retries. ExecuteAndCaptureAsync
                // returns the last failure as a result instead of throwing it.
                await ThreadSwitcher.SwitchTo(TaskRunner.Instance, DispatcherPriority.Normal);

                // With clipboard history turned off, nothing is restored and the pasted content
                // stays on the clipboard.
                if (Windows.ApplicationModel.DataTransfer.Clipboard.IsHistoryEnabled())
                {
                    var result = await Clipboard.GetHistoryItemsAsync();

                    if (result.Status == ClipboardHistoryItemsResultStatus.Success)
                    {
                        var items = result.Items;

                        if (items.Count > 0)
                        {
                            // Items[0] is the newest history entry.
                            Clipboard.SetHistoryItemAsContent(items[0]);
                        }
                    }
                }
            });
        }
    }
}
