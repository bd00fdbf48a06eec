using System;
using System.Threading;

namespace BrideDor.ExtensionMethods
{
    /// <summary>Runs work on the thread whose context a service captured when it started, inline when it captured none.</summary>
    internal static class SynchronizationContextExtensions
    {
        public static void PostOrRun(this SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
            }
            else
            {
                context.Post(_ => action(), null);
            }
        }
    }
}
