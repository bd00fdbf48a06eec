namespace BrideDor.InlineAssistant
{
    /// <summary>
    /// Watches the keyboard for the inline assistant's shortcuts.
    /// </summary>
    public abstract class KeyboardHookManagerBase
    {
        /// <summary>Starts watching the keyboard.</summary>
        public abstract void BeginHook();
    }
}
