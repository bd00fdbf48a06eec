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
    public interface ITeamUsersApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object Delete(List<TeamUserModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> DeleteWithHttpInfo(List<TeamUserModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;TeamUserModel&gt;</returns>
        List<TeamUserModel> Get(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;TeamUserModel&gt;</returns>
        ApiResponse<List<TeamUserModel>> GetWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;TeamUserModel&gt;</returns>
        List<TeamUserModel> Post(List<TeamUserModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;TeamUserModel&gt;</returns>
        ApiResponse<List<TeamUserModel>> PostWithHttpInfo(List<TeamUserModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object Put(List<TeamUserModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> PutWithHttpInfo(List<TeamUserModel> request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> DeleteAsync(List<TeamUserModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteAsyncWithHttpInfo(List<TeamUserModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;TeamUserModel&gt;</returns>
        System.Threading.Tasks.Task<List<TeamUserModel>> GetAsync(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;TeamUserModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<TeamUserModel>>> GetAsyncWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;TeamUserModel&gt;</returns>
        System.Threading.Tasks.Task<List<TeamUserModel>> PostAsync(List<TeamUserModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;TeamUserModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<TeamUserModel>>> PostAsyncWithHttpInfo(List<TeamUserModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> PutAsync(List<TeamUserModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PutAsyncWithHttpInfo(List<TeamUserModel> request);
        #endregion Asynchronous Operations
    }
}
