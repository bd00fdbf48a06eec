using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISmartTemplateApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Retrieve smart template for the text provided 
        /// </summary>
        /// <param name="request">Text to get template for</param>
        /// <returns>SmartTemplateResponse</returns>
        SmartTemplateResponse Post(SmartTemplateRequest request);

        /// <summary>
        /// Retrieve smart template for the text provided 
        /// </summary>
        /// <param name="request">Text to get template for</param>
        /// <returns>ApiResponse of SmartTemplateResponse</returns>
        ApiResponse<SmartTemplateResponse> PostWithHttpInfo(SmartTemplateRequest request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Retrieve smart template for the text provided 
        /// </summary>
        /// <param name="request">Text to get template for</param>
        /// <returns>Task of SmartTemplateResponse</returns>
        System.Threading.Tasks.Task<SmartTemplateResponse> PostAsync(SmartTemplateRequest request);

        /// <summary>
        /// Retrieve smart template for the text provided 
        /// </summary>
        /// <param name="request">Text to get template for</param>
        /// <returns>Task of ApiResponse (SmartTemplateResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<SmartTemplateResponse>> PostAsyncWithHttpInfo(SmartTemplateRequest request);
        #endregion Asynchronous Operations
    }
}
