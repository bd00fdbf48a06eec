using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IInspirationApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>InspirationAnalysisResponse</returns>
        InspirationAnalysisResponse Post(InspirationAnalysisRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of InspirationAnalysisResponse</returns>
        ApiResponse<InspirationAnalysisResponse> PostWithHttpInfo(InspirationAnalysisRequest request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of InspirationAnalysisResponse</returns>
        System.Threading.Tasks.Task<InspirationAnalysisResponse> PostAsync(InspirationAnalysisRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (InspirationAnalysisResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<InspirationAnalysisResponse>> PostAsyncWithHttpInfo(InspirationAnalysisRequest request);
    }
}
