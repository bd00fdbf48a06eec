/*
 * Makes a failed assertion break into an attached debugger without further failure handling;
 * without a debugger, and for writes, it behaves like DefaultTraceListener.
 */
using System.Diagnostics;

namespace EvleLio
{
    public class DebugTraceListener : DefaultTraceListener
    {
        [DebuggerStepThrough]
        public override void Fail(string message, string detailMessage)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
                // Returning here skips base.Fail, so no failure dialog appears while debugging.
                return;
            }
            base.Fail(message, detailMessage);
        }

        public override void WriteLine(string message)
        {
            base.WriteLine(message);
        }
    }
}
