using System;
using System.Collections.Generic;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITeamsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object Delete(List<TeamModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> DeleteWithHttpInfo(List<TeamModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;TeamModel&gt;</returns>
        List<TeamModel> Get(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;TeamModel&gt;</returns>
        ApiResponse<List<TeamModel>> GetWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object GetTeamSize(long? teamId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> GetTeamSizeWithHttpInfo(long? teamId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object Patch(long? id, JsonPatchDocumentTeamModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> PatchWithHttpInfo(long? id, JsonPatchDocumentTeamModel request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;TeamModel&gt;</returns>
        List<TeamModel> Post(List<TeamModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;TeamModel&gt;</returns>
        ApiResponse<List<TeamModel>> PostWithHttpInfo(List<TeamModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object Put(List<TeamModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> PutWithHttpInfo(List<TeamModel> request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> DeleteAsync(List<TeamModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteAsyncWithHttpInfo(List<TeamModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;TeamModel&gt;</returns>
        System.Threading.Tasks.Task<List<TeamModel>> GetAsync(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;TeamModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<TeamModel>>> GetAsyncWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> GetTeamSizeAsync(long? teamId);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> GetTeamSizeAsyncWithHttpInfo(long? teamId);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> PatchAsync(long? id, JsonPatchDocumentTeamModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PatchAsyncWithHttpInfo(long? id, JsonPatchDocumentTeamModel request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;TeamModel&gt;</returns>
        System.Threading.Tasks.Task<List<TeamModel>> PostAsync(List<TeamModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;TeamModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<TeamModel>>> PostAsyncWithHttpInfo(List<TeamModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> PutAsync(List<TeamModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PutAsyncWithHttpInfo(List<TeamModel> request);
        #endregion Asynchronous Operations
    }
}
