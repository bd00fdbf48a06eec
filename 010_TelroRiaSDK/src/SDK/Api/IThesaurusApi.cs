using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IThesaurusApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ThesaurusResponse</returns>
        ThesaurusResponse Post(ThesaurusRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of ThesaurusResponse</returns>
        ApiResponse<ThesaurusResponse> PostWithHttpInfo(ThesaurusRequest request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ThesaurusResponse</returns>
        System.Threading.Tasks.Task<ThesaurusResponse> PostAsync(ThesaurusRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (ThesaurusResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<ThesaurusResponse>> PostAsyncWithHttpInfo(ThesaurusRequest request);
        #endregion Asynchronous Operations
    }
}
