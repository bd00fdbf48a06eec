using TelroRia.SDK.Api.Async;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Runs text analyses
    /// </summary>
    public partial class TextApi : PollingApi<TextAnalysisRequest, TextAnalysisResponse, AsyncResponseTextAnalysisResponse>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public TextApi(Configuration configuration) : base(configuration, "/api/Text")
        {
        }
    }
}
