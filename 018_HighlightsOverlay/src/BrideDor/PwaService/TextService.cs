using System;
using System.Threading.Tasks;
using TelroRia.SDK.Api.Async;
using TelroRia.SDK.Model;

namespace BrideDor.PritenoService
{
    /// <summary>
    /// Provides interaction with the text analysis API.
    /// </summary>
    class TextService : ITextService
    {
        /// <summary>
        /// Process the provided text through the analysis server.
        /// </summary>
        /// <param name="request">The text to send.</param>
        /// <returns>The report data.</returns>
        /// <exception cref="AggregateException"/>
        /// <exception cref="TelroRiaException"/>
        public Task<TextAnalysisResponse> AnalyzeAsync(TextAnalysisRequest request)
        {
            var textApi = (PollingApi<TextAnalysisRequest, TextAnalysisResponse, AsyncResponseTextAnalysisResponse>)PwaApiFactory.TextApi();
            return textApi.PostAsync(request);
        }
    }
}
