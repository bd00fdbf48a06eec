using System;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IStyleGuidesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object StyleGuidesPatch(long? id, JsonPatchDocumentStyleGuideModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> StyleGuidesPatchWithHttpInfo(long? id, JsonPatchDocumentStyleGuideModel request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> StyleGuidesPatchAsync(long? id, JsonPatchDocumentStyleGuideModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> StyleGuidesPatchAsyncWithHttpInfo(long? id, JsonPatchDocumentStyleGuideModel request);
        #endregion Asynchronous Operations
    }
}
