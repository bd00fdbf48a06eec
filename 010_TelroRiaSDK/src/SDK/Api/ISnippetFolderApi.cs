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
    public interface ISnippetFolderApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Creates new snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to create</param>
        /// <returns>List&lt;SnippetFolderItemModel&gt;</returns>
        List<SnippetFolderItemModel> AddItems(List<SnippetFolderItemModel> request);

        /// <summary>
        /// Creates new snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to create</param>
        /// <returns>ApiResponse of List&lt;SnippetFolderItemModel&gt;</returns>
        ApiResponse<List<SnippetFolderItemModel>> AddItemsWithHttpInfo(List<SnippetFolderItemModel> request);
        /// <summary>
        /// Deletes snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to delete</param>
        /// <returns></returns>
        object DeleteItem(List<SnippetFolderItemModel> request);

        /// <summary>
        /// Deletes snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to delete</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> DeleteItemWithHttpInfo(List<SnippetFolderItemModel> request);
        /// <summary>
        /// Gets all the snippets 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;SnippetFolderItemModel&gt;</returns>
        List<SnippetFolderItemModel> GetItems(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets all the snippets 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;SnippetFolderItemModel&gt;</returns>
        ApiResponse<List<SnippetFolderItemModel>> GetItemsWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets all the snippet folder 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;SnippetFolderModel&gt;</returns>
        List<SnippetFolderModel> GetSnippetFolder(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets all the snippet folder 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;SnippetFolderModel&gt;</returns>
        ApiResponse<List<SnippetFolderModel>> GetSnippetFolderWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Update snippet folder name 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Id of the folder</param>
        /// <param name="request">Folder name to save</param>
        /// <returns></returns>
        object SnippetFolderPatch(long? id, JsonPatchDocumentSnippetFolderModel request);

        /// <summary>
        /// Update snippet folder name 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Id of the folder</param>
        /// <param name="request">Folder name to save</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> SnippetFolderPatchWithHttpInfo(long? id, JsonPatchDocumentSnippetFolderModel request);
        /// <summary>
        /// Updates snippet(s) 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Snippets to update</param>
        /// <returns>List&lt;SnippetFolderItemModel&gt;</returns>
        List<SnippetFolderItemModel> UpdateItems(List<SnippetFolderItemModel> request);

        /// <summary>
        /// Updates snippet(s) 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Snippets to update</param>
        /// <returns>ApiResponse of List&lt;SnippetFolderItemModel&gt;</returns>
        ApiResponse<List<SnippetFolderItemModel>> UpdateItemsWithHttpInfo(List<SnippetFolderItemModel> request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Creates new snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to create</param>
        /// <returns>Task of List&lt;SnippetFolderItemModel&gt;</returns>
        System.Threading.Tasks.Task<List<SnippetFolderItemModel>> AddItemsAsync(List<SnippetFolderItemModel> request);

        /// <summary>
        /// Creates new snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to create</param>
        /// <returns>Task of ApiResponse (List&lt;SnippetFolderItemModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<SnippetFolderItemModel>>> AddItemsAsyncWithHttpInfo(List<SnippetFolderItemModel> request);
        /// <summary>
        /// Deletes snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to delete</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> DeleteItemAsync(List<SnippetFolderItemModel> request);

        /// <summary>
        /// Deletes snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to delete</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> DeleteItemAsyncWithHttpInfo(List<SnippetFolderItemModel> request);
        /// <summary>
        /// Gets all the snippets 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;SnippetFolderItemModel&gt;</returns>
        System.Threading.Tasks.Task<List<SnippetFolderItemModel>> GetItemsAsync(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets all the snippets 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;SnippetFolderItemModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<SnippetFolderItemModel>>> GetItemsAsyncWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets all the snippet folder 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;SnippetFolderModel&gt;</returns>
        System.Threading.Tasks.Task<List<SnippetFolderModel>> GetSnippetFolderAsync(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets all the snippet folder 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;SnippetFolderModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<SnippetFolderModel>>> GetSnippetFolderAsyncWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Update snippet folder name 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Id of the folder</param>
        /// <param name="request">Folder name to save</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> SnippetFolderPatchAsync(long? id, JsonPatchDocumentSnippetFolderModel request);

        /// <summary>
        /// Update snippet folder name 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Id of the folder</param>
        /// <param name="request">Folder name to save</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> SnippetFolderPatchAsyncWithHttpInfo(long? id, JsonPatchDocumentSnippetFolderModel request);
        /// <summary>
        /// Updates snippet(s) 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Snippets to update</param>
        /// <returns>Task of List&lt;SnippetFolderItemModel&gt;</returns>
        System.Threading.Tasks.Task<List<SnippetFolderItemModel>> UpdateItemsAsync(List<SnippetFolderItemModel> request);

        /// <summary>
        /// Updates snippet(s) 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Snippets to update</param>
        /// <returns>Task of ApiResponse (List&lt;SnippetFolderItemModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<SnippetFolderItemModel>>> UpdateItemsAsyncWithHttpInfo(List<SnippetFolderItemModel> request);
        #endregion Asynchronous Operations
    }
}
