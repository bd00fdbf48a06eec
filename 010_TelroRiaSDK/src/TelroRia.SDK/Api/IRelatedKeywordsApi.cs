using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IRelatedKeywordsApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>RelatedKeywordsResponse</returns>
        RelatedKeywordsResponse Post(RelatedKeywordsRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of RelatedKeywordsResponse</returns>
        ApiResponse<RelatedKeywordsResponse> PostWithHttpInfo(RelatedKeywordsRequest request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of RelatedKeywordsResponse</returns>
        System.Threading.Tasks.Task<RelatedKeywordsResponse> PostAsync(RelatedKeywordsRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (RelatedKeywordsResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<RelatedKeywordsResponse>> PostAsyncWithHttpInfo(RelatedKeywordsRequest request);
    }
}
