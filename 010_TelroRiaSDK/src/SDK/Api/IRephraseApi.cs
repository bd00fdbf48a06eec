using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IRephraseApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Retrieve rephrase suggestions
        /// </summary>
        /// <param name="request">Text to rephrase</param>
        /// <returns>RephraseResponse</returns>
        RephraseResponse Post(RephraseRequest request);

        /// <summary>
        /// Retrieve rephrase suggestions
        /// </summary>
        /// <param name="request">Text to rephrase</param>
        /// <returns>ApiResponse of RephraseResponse</returns>
        ApiResponse<RephraseResponse> PostWithHttpInfo(RephraseRequest request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Retrieve rephrase suggestions
        /// </summary>
        /// <param name="request">Text to rephrase</param>
        /// <returns>Task of RephraseResponse</returns>
        System.Threading.Tasks.Task<RephraseResponse> PostAsync(RephraseRequest request);

        /// <summary>
        /// Retrieve rephrase suggestions
        /// </summary>
        /// <param name="request">Text to rephrase</param>
        /// <returns>Task of ApiResponse (RephraseResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<RephraseResponse>> PostAsyncWithHttpInfo(RephraseRequest request);
        #endregion Asynchronous Operations
    }
}
