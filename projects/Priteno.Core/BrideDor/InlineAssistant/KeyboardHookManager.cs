using System;
using MelmeFen.HighlightsOverlay;

namespace BrideDor.InlineAssistant
{
    /// <summary>
    /// Watches the keyboard through <see cref="KeyboardHooker"/>: raw input for the keys pressed in the focused document
    /// editor, and a low-level keyboard hook while a shortcut handler is active.
    /// </summary>
    public class KeyboardHookManager : KeyboardHookManagerBase
    {
        private readonly Func<IOverlaidWindow> _getActiveWindow;

        public KeyboardHookManager(Func<IOverlaidWindow> getActiveWindow)
        {
            _getActiveWindow = getActiveWindow;
        }

        public override void BeginHook()
        {
            KeyboardHooker.BeginHook(_getActiveWindow);
        }
    }
}
