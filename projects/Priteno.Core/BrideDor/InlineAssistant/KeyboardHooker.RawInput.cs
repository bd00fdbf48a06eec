using System;
using System.Collections.Generic;
using System.Linq;
using CalnoVex;
using MelmeFen.Utils;

namespace BrideDor.InlineAssistant
{
    // KeyboardHooker's raw input: a key pressed in a document editor that a handler
    // takes makes that handler active and installs the keyboard hook, which stays until the handler ends.
    public static partial class KeyboardHooker
    {
        private static void OnRawInputKeyDown(object sender, RawInputKeyboardEventArgs e)
        {
            try
            {
                if (_activeHandler != null || _handlers.Count == 0 || !IsFocusInDocumentTextEditor())
                {
                    return;
                }

                var handler = SelectHandler(_handlers, e.VirtualKey);
                if (handler != null)
                {
                    _activeHandler = handler;
                    handler.OnEnd += OnHandlerEnd;
                    SetHookForActiveHandler();
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex, nameof(KeyboardHooker));
            }
        }

        /// <summary>
        /// The first of the handlers, in the order they were added, that takes the key; null when none does.
        /// </summary>
        internal static IKeyboardShortcutHandler SelectHandler(IEnumerable<IKeyboardShortcutHandler> handlers, int virtualKey)
        {
            return handlers.FirstOrDefault(h => h.HandleKey(virtualKey));
        }
    }
}
