using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IContextualThesaurusApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AsyncResponseContextualThesaurusResponse</returns>
        AsyncResponseContextualThesaurusResponse Get(string taskId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AsyncResponseContextualThesaurusResponse</returns>
        ApiResponse<AsyncResponseContextualThesaurusResponse> GetWithHttpInfo(string taskId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AsyncResponseContextualThesaurusResponse</returns>
        AsyncResponseContextualThesaurusResponse Post(ContextualThesaurusRequest requestp);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AsyncResponseContextualThesaurusResponse</returns>
        ApiResponse<AsyncResponseContextualThesaurusResponse> PostWithHttpInfo(ContextualThesaurusRequest requestp);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AsyncResponseContextualThesaurusResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseContextualThesaurusResponse> GetAsync(string taskId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (AsyncResponseContextualThesaurusResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseContextualThesaurusResponse>> GetAsyncWithHttpInfo(string taskId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AsyncResponseContextualThesaurusResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseContextualThesaurusResponse> PostAsync(ContextualThesaurusRequest requestp);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (AsyncResponseContextualThesaurusResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseContextualThesaurusResponse>> PostAsyncWithHttpInfo(ContextualThesaurusRequest requestp);
    }
}
