/*
 * GetListener returns a new MouseListener on every call.
 */
namespace BrideDor.Rephrase;

internal class MouseListenerFactory : IMouseListenerFactory
{
    public IMouseListener GetListener()
    {
        return new MouseListener();
    }
}
