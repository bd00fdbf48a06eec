/*
 * Runs a synchronous action or awaits a task-returning function, catching any exception and,
 * unless logException is false, passing it to GlobalExceptionHandler.LogError.
 */
using System;
using System.Threading.Tasks;

namespace CalnoVex
{
    public static class TryCatch
    {
        public static void Run(Action action, bool logException = true)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                if (logException)
                {
                    GlobalExceptionHandler.LogError(exception);
                }
            }
        }

        public static async Task Run(Func<Task> function, bool logException = true)
        {
            try
            {
                await function();
            }
            catch (Exception exception)
            {
                if (logException)
                {
                    // LogError's task is not awaited, so Run can finish before the AppInsights
                    // send completes.
                    GlobalExceptionHandler.LogError(exception);
                }
            }
        }
    }
}
