/*
 * Builds DispatcherThreadSwitcher values from a dispatcher and a priority, defaulting to Normal
 * priority, and a ThreadPoolThreadSwitcher for the background case.
 */
using System.Windows.Threading;
using PRITENOTextObjectModel;

namespace MelmeFen.Utils;

public static class ThreadSwitcher
{
    public static DispatcherThreadSwitcher ResumeForeground(Dispatcher dispatcher, DispatcherPriority priority = DispatcherPriority.Normal)
    {
        return new DispatcherThreadSwitcher(dispatcher, priority);
    }

    public static DispatcherThreadSwitcher ResumeForeground(DispatcherPriority priority = DispatcherPriority.Normal)
    {
        // Takes the dispatcher from the shared TaskRunner instance, so callers need not pass one.
        return new DispatcherThreadSwitcher(TaskRunner.Instance.Dispatcher, priority);
    }

    public static ThreadPoolThreadSwitcher ResumeBackground()
    {
        // Takes no arguments, so the default value of the type is returned.
        return default;
    }

    public static DispatcherThreadSwitcher SwitchTo(this Dispatcher dispatcher, DispatcherPriority priority = DispatcherPriority.Normal)
    {
        return new DispatcherThreadSwitcher(dispatcher, priority);
    }

    public static DispatcherThreadSwitcher SwitchTo(this ITaskRunner runner, DispatcherPriority priority = DispatcherPriority.Normal)
    {
        // Delegates to the Dispatcher overload, using the runner's dispatcher.
        return SwitchTo(runner.Dispatcher, priority);
    }
}
