namespace BrideDor.Utils
{
    /// <summary>
    /// Watches the keyboard for <see cref="KeyboardHook"/>s. The desktop app registers a monitor that does nothing
    /// (BrideDor.Configuration's NoOpKeyboardMonitor); nothing asks for one or adds a hook.
    /// </summary>
    public interface IKeyboardMonitor
    {
        void AddHook(KeyboardHook hook);

        void RemoveHook(KeyboardHook hook);
    }

    /// <summary>A hook added to an <see cref="IKeyboardMonitor"/>. Nothing creates one, so it has no members yet.</summary>
    public sealed class KeyboardHook
    {
    }
}
