using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITagTextApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>TagTextResponse</returns>
        TagTextResponse Post(TagTextRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of TagTextResponse</returns>
        ApiResponse<TagTextResponse> PostWithHttpInfo(TagTextRequest request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of TagTextResponse</returns>
        System.Threading.Tasks.Task<TagTextResponse> PostAsync(TagTextRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (TagTextResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<TagTextResponse>> PostAsyncWithHttpInfo(TagTextRequest request);
        #endregion Asynchronous Operations
    }
}
