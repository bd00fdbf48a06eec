using System;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITeamUserGroupsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object TeamUserGroupsPatch(long? id, JsonPatchDocumentTeamUserGroupDto request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> TeamUserGroupsPatchWithHttpInfo(long? id, JsonPatchDocumentTeamUserGroupDto request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> TeamUserGroupsPatchAsync(long? id, JsonPatchDocumentTeamUserGroupDto request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> TeamUserGroupsPatchAsyncWithHttpInfo(long? id, JsonPatchDocumentTeamUserGroupDto request);
        #endregion Asynchronous Operations
    }
}
