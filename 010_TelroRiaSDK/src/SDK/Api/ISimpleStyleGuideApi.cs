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
    public interface ISimpleStyleGuideApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>SimpleStyleGuideModel</returns>
        SimpleStyleGuideModel GetSimpleStyleGuide();

        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of SimpleStyleGuideModel</returns>
        ApiResponse<SimpleStyleGuideModel> GetSimpleStyleGuideWithHttpInfo();
        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>SimpleStyleGuideUserSettings</returns>
        SimpleStyleGuideUserSettings GetSimpleStyleGuideSettings();

        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of SimpleStyleGuideUserSettings</returns>
        ApiResponse<SimpleStyleGuideUserSettings> GetSimpleStyleGuideSettingsWithHttpInfo();
        /// <summary>
        /// Save the SSG settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="items">List of items to save</param>
        /// <returns></returns>
        object SaveSimpleStyleGuideConfig(List<SimpleStyleGuideConfig> items);

        /// <summary>
        /// Save the SSG settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="items">List of items to save</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> SaveSimpleStyleGuideConfigWithHttpInfo(List<SimpleStyleGuideConfig> items);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of SimpleStyleGuideModel</returns>
        System.Threading.Tasks.Task<SimpleStyleGuideModel> GetSimpleStyleGuideAsync();

        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (SimpleStyleGuideModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<SimpleStyleGuideModel>> GetSimpleStyleGuideAsyncWithHttpInfo();
        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of SimpleStyleGuideUserSettings</returns>
        System.Threading.Tasks.Task<SimpleStyleGuideUserSettings> GetSimpleStyleGuideSettingsAsync();

        /// <summary>
        /// Gets the Simple Style Guide rules 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (SimpleStyleGuideUserSettings)</returns>
        System.Threading.Tasks.Task<ApiResponse<SimpleStyleGuideUserSettings>> GetSimpleStyleGuideSettingsAsyncWithHttpInfo();
        /// <summary>
        /// Save the SSG settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="items">List of items to save</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> SaveSimpleStyleGuideConfigAsync(List<SimpleStyleGuideConfig> items);

        /// <summary>
        /// Save the SSG settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="items">List of items to save</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> SaveSimpleStyleGuideConfigAsyncWithHttpInfo(List<SimpleStyleGuideConfig> items);
        #endregion Asynchronous Operations
    }
}
