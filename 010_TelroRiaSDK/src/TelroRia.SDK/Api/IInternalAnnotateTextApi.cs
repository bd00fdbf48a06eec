using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IInternalAnnotateTextApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AsyncResponseTextAnnotateResponse</returns>
        AsyncResponseTextAnnotateResponse Get(string taskId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AsyncResponseTextAnnotateResponse</returns>
        ApiResponse<AsyncResponseTextAnnotateResponse> GetWithHttpInfo(string taskId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AsyncResponseTextAnnotateResponse</returns>
        AsyncResponseTextAnnotateResponse Post(TextAnnotateRequest requestp);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AsyncResponseTextAnnotateResponse</returns>
        ApiResponse<AsyncResponseTextAnnotateResponse> PostWithHttpInfo(TextAnnotateRequest requestp);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AsyncResponseTextAnnotateResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseTextAnnotateResponse> GetAsync(string taskId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (AsyncResponseTextAnnotateResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseTextAnnotateResponse>> GetAsyncWithHttpInfo(string taskId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AsyncResponseTextAnnotateResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseTextAnnotateResponse> PostAsync(TextAnnotateRequest requestp);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (AsyncResponseTextAnnotateResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseTextAnnotateResponse>> PostAsyncWithHttpInfo(TextAnnotateRequest requestp);
    }
}
