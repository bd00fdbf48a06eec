using System;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITeamUserApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object TeamUserPatch(long? id, JsonPatchDocumentTeamUserModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> TeamUserPatchWithHttpInfo(long? id, JsonPatchDocumentTeamUserModel request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object TeamUserPatch_0(long? id, JsonPatchDocumentTeamUserModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> TeamUserPatch_0WithHttpInfo(long? id, JsonPatchDocumentTeamUserModel request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> TeamUserPatchAsync(long? id, JsonPatchDocumentTeamUserModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> TeamUserPatchAsyncWithHttpInfo(long? id, JsonPatchDocumentTeamUserModel request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> TeamUserPatch_0Async(long? id, JsonPatchDocumentTeamUserModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> TeamUserPatch_0AsyncWithHttpInfo(long? id, JsonPatchDocumentTeamUserModel request);
        #endregion Asynchronous Operations
    }
}
