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
    public interface IStyleGuideApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;StyleGuideItemModel&gt;</returns>
        List<StyleGuideItemModel> AddItems(List<StyleGuideItemModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;StyleGuideItemModel&gt;</returns>
        ApiResponse<List<StyleGuideItemModel>> AddItemsWithHttpInfo(List<StyleGuideItemModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object DeleteItem(List<StyleGuideItemModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> DeleteItemWithHttpInfo(List<StyleGuideItemModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;StyleGuideModel&gt;</returns>
        List<StyleGuideModel> GetGuides(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;StyleGuideModel&gt;</returns>
        ApiResponse<List<StyleGuideModel>> GetGuidesWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;StyleGuideItemModel&gt;</returns>
        List<StyleGuideItemModel> GetItems(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;StyleGuideItemModel&gt;</returns>
        ApiResponse<List<StyleGuideItemModel>> GetItemsWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;StyleGuideItemModel&gt;</returns>
        List<StyleGuideItemModel> UpdateItems(List<StyleGuideItemModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;StyleGuideItemModel&gt;</returns>
        ApiResponse<List<StyleGuideItemModel>> UpdateItemsWithHttpInfo(List<StyleGuideItemModel> request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;StyleGuideItemModel&gt;</returns>
        System.Threading.Tasks.Task<List<StyleGuideItemModel>> AddItemsAsync(List<StyleGuideItemModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;StyleGuideItemModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<StyleGuideItemModel>>> AddItemsAsyncWithHttpInfo(List<StyleGuideItemModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> DeleteItemAsync(List<StyleGuideItemModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteItemAsyncWithHttpInfo(List<StyleGuideItemModel> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;StyleGuideModel&gt;</returns>
        System.Threading.Tasks.Task<List<StyleGuideModel>> GetGuidesAsync(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;StyleGuideModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<StyleGuideModel>>> GetGuidesAsyncWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;StyleGuideItemModel&gt;</returns>
        System.Threading.Tasks.Task<List<StyleGuideItemModel>> GetItemsAsync(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;StyleGuideItemModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<StyleGuideItemModel>>> GetItemsAsyncWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;StyleGuideItemModel&gt;</returns>
        System.Threading.Tasks.Task<List<StyleGuideItemModel>> UpdateItemsAsync(List<StyleGuideItemModel> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;StyleGuideItemModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<StyleGuideItemModel>>> UpdateItemsAsyncWithHttpInfo(List<StyleGuideItemModel> request);
        #endregion Asynchronous Operations
    }
}
