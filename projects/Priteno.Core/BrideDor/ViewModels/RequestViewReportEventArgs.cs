using System;

namespace BrideDor.ViewModels
{
    /// <summary>
    /// Asks the editor to run reports, e.g. from a realtime suggestion.
    /// </summary>
    public class RequestViewReportEventArgs : EventArgs
    {
        public RequestViewReportEventArgs(string reportNames)
        {
            ReportNames = reportNames;
        }

        /// <summary>The report names, comma-separated.</summary>
        public string ReportNames { get; }
    }
}
