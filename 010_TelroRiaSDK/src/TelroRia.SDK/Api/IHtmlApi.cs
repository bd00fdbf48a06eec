using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IHtmlApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AsyncResponseHtmlAnalysisResponse</returns>
        AsyncResponseHtmlAnalysisResponse Get(string taskId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AsyncResponseHtmlAnalysisResponse</returns>
        ApiResponse<AsyncResponseHtmlAnalysisResponse> GetWithHttpInfo(string taskId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AsyncResponseHtmlAnalysisResponse</returns>
        AsyncResponseHtmlAnalysisResponse Post(HtmlAnalysisRequest requestp);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AsyncResponseHtmlAnalysisResponse</returns>
        ApiResponse<AsyncResponseHtmlAnalysisResponse> PostWithHttpInfo(HtmlAnalysisRequest requestp);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AsyncResponseHtmlAnalysisResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseHtmlAnalysisResponse> GetAsync(string taskId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (AsyncResponseHtmlAnalysisResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseHtmlAnalysisResponse>> GetAsyncWithHttpInfo(string taskId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AsyncResponseHtmlAnalysisResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseHtmlAnalysisResponse> PostAsync(HtmlAnalysisRequest requestp);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (AsyncResponseHtmlAnalysisResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseHtmlAnalysisResponse>> PostAsyncWithHttpInfo(HtmlAnalysisRequest requestp);
    }
}
