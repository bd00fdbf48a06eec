using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IWordExplorerApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>CollocationLookupResult</returns>
        CollocationLookupResult FetchCollocations(string word);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of CollocationLookupResult</returns>
        ApiResponse<CollocationLookupResult> FetchCollocationsWithHttpInfo(string word);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="lazyLoad"> (optional)</param>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>string</returns>
        string WordExplorer(string text, bool? lazyLoad = null, string licenseCode = null);
        
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="lazyLoad"> (optional)</param>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>ApiResponse of string</returns>
        ApiResponse<string> WordExplorerWithHttpInfo(string text, bool? lazyLoad = null, string licenseCode = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>string</returns>
        string WordExplorerPage(string word, string category, string subcategory, string licenseCode = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>ApiResponse of string</returns>
        ApiResponse<string> WordExplorerPageWithHttpInfo(string word, string category, string subcategory, string licenseCode = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>string</returns>
        string WordExplorerSearch(string q);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of string</returns>
        ApiResponse<string> WordExplorerSearchWithHttpInfo(string q);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of CollocationLookupResult</returns>
        System.Threading.Tasks.Task<CollocationLookupResult> FetchCollocationsAsync(string word);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (CollocationLookupResult)</returns>
        System.Threading.Tasks.Task<ApiResponse<CollocationLookupResult>> FetchCollocationsAsyncWithHttpInfo(string word);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="lazyLoad"> (optional)</param>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>Task of string</returns>
        System.Threading.Tasks.Task<string> WordExplorerAsync(string text, bool? lazyLoad = null, string licenseCode = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="lazyLoad"> (optional)</param>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>Task of ApiResponse (string)</returns>
        System.Threading.Tasks.Task<ApiResponse<string>> WordExplorerAsyncWithHttpInfo(string text, bool? lazyLoad = null, string licenseCode = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>Task of string</returns>
        System.Threading.Tasks.Task<string> WordExplorerPageAsync(string word, string category, string subcategory, string licenseCode = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="licenseCode"> (optional)</param>
        /// <returns>Task of ApiResponse (string)</returns>
        System.Threading.Tasks.Task<ApiResponse<string>> WordExplorerPageAsyncWithHttpInfo(string word, string category, string subcategory, string licenseCode = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of string</returns>
        System.Threading.Tasks.Task<string> WordExplorerSearchAsync(string q);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (string)</returns>
        System.Threading.Tasks.Task<ApiResponse<string>> WordExplorerSearchAsyncWithHttpInfo(string q);
        #endregion Asynchronous Operations
    }
}
