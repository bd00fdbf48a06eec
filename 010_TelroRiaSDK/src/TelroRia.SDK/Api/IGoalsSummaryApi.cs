using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IGoalsSummaryApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>SummaryAnalysisResponse</returns>
        SummaryAnalysisResponse Post(SummaryAnalysisRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of SummaryAnalysisResponse</returns>
        ApiResponse<SummaryAnalysisResponse> PostWithHttpInfo(SummaryAnalysisRequest request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of SummaryAnalysisResponse</returns>
        System.Threading.Tasks.Task<SummaryAnalysisResponse> PostAsync(SummaryAnalysisRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (SummaryAnalysisResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<SummaryAnalysisResponse>> PostAsyncWithHttpInfo(SummaryAnalysisRequest request);
    }
}
