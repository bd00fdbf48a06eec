using System;
using MelmeFen.HighlightsOverlay;

namespace BrideDor.InlineAssistant
{
    /// <summary>
    /// A keyboard shortcut of the inline assistant, registered with <see cref="KeyboardHooker.AddHandler"/>. A key pressed in a
    /// document editor that the handler takes makes it the active handler (its popup opens); while it is active every key goes
    /// to it first, until it ends.
    /// </summary>
    public interface IKeyboardShortcutHandler
    {
        /// <summary>The feature the handler belongs to; <see cref="KeyboardHooker.RemoveHandler"/> removes the handler by it.</summary>
        string FeatureName { get; }

        /// <summary>Gives the window that has the focus; set by <see cref="KeyboardHooker.AddHandler"/>.</summary>
        Func<IOverlaidWindow> GetActiveWindowFunc { get; set; }

        /// <summary>Whether the key keeps the active handler going; any other key ends it.</summary>
        bool IsKeyAllowedWhenPopupOpen(int virtualKey);

        /// <summary>Handles a key pressed; returns true when the handler took it (while active, the key is then kept from the editor).</summary>
        bool HandleKey(int virtualKey);

        /// <summary>Ends the handler (closes its popup); it then raises <see cref="OnEnd"/>.</summary>
        void End();

        /// <summary>Raised when the handler has ended.</summary>
        event EventHandler OnEnd;
    }
}
