using System;
using System.Windows.Threading;
using AutomationCommon;

namespace UIAText
{
    /// <summary>
    /// Short for the automation thread, on which all UIAText objects live.
    /// </summary>
    internal static class AT
    {
        public static Dispatcher Dispatcher => AutomationThread.Current.Dispatcher;

        public static void VerifyAccess() => AutomationThread.Current.VerifyAccess();

        public static void BeginInvoke(Action callback) => AutomationThread.Current.BeginInvoke(callback);
    }
}
