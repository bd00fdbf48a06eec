using TelroRia.SDK.Api.Async;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Runs summary reports
    /// </summary>
    public partial class SummaryApi : PollingApi<SummaryAnalysisRequest, SummaryAnalysisResponse, AsyncResponseSummaryAnalysisResponse>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public SummaryApi(Configuration configuration) : base(configuration, "/api/Summary")
        {
        }
    }
}
