using System;
using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IIgnorePatternsApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object IgnorePatternsPatch(long? id, JsonPatchDocumentIgnorePattern request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> IgnorePatternsPatchWithHttpInfo(long? id, JsonPatchDocumentIgnorePattern request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object IgnorePatternsPatch_0(long? id, JsonPatchDocumentIgnorePattern request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> IgnorePatternsPatch_0WithHttpInfo(long? id, JsonPatchDocumentIgnorePattern request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> IgnorePatternsPatchAsync(long? id, JsonPatchDocumentIgnorePattern request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> IgnorePatternsPatchAsyncWithHttpInfo(long? id, JsonPatchDocumentIgnorePattern request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> IgnorePatternsPatch_0Async(long? id, JsonPatchDocumentIgnorePattern request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> IgnorePatternsPatch_0AsyncWithHttpInfo(long? id, JsonPatchDocumentIgnorePattern request);
    }
}
