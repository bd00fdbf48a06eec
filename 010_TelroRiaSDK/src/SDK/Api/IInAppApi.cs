using System;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IInAppApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Consumes or deletes an In-App Message from the server 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns></returns>
        object ConsumesOrDeletesAnInAppMessageFromTheServer_(InAppMessageActionRequest action);

        /// <summary>
        /// Consumes or deletes an In-App Message from the server 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> ConsumesOrDeletesAnInAppMessageFromTheServer_WithHttpInfo(InAppMessageActionRequest action);
        /// <summary>
        /// Gets the next in-app message for a user 
        /// </summary>
        /// <param name="packageName">Package the user is coming from (optional)</param>
        /// <returns></returns>
        object GetNextMessageForAUser(string packageName = null);

        /// <summary>
        /// Gets the next in-app message for a user 
        /// </summary>
        /// <param name="packageName">Package the user is coming from (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> GetNextMessageForAUserWithHttpInfo(string packageName = null);
        /// <summary>
        /// Raises a click event for an in-app message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns></returns>
        object RaiseAClickEventForAnInAppMessage(InAppMessageActionRequest action);

        /// <summary>
        /// Raises a click event for an in-app message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> RaiseAClickEventForAnInAppMessageWithHttpInfo(InAppMessageActionRequest action);
        /// <summary>
        /// Raises a close event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns></returns>
        object RaiseACloseEventForAnInAppMessage(InAppMessageActionRequest action);

        /// <summary>
        /// Raises a close event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> RaiseACloseEventForAnInAppMessageWithHttpInfo(InAppMessageActionRequest action);
        /// <summary>
        /// Raises an open event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns></returns>
        object RaiseAnOpenEventForAnInAppMessage(InAppMessageActionRequest action);

        /// <summary>
        /// Raises an open event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> RaiseAnOpenEventForAnInAppMessageWithHttpInfo(InAppMessageActionRequest action);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Consumes or deletes an In-App Message from the server 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> ConsumesOrDeletesAnInAppMessageFromTheServer_Async(InAppMessageActionRequest action);

        /// <summary>
        /// Consumes or deletes an In-App Message from the server 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> ConsumesOrDeletesAnInAppMessageFromTheServer_AsyncWithHttpInfo(InAppMessageActionRequest action);
        /// <summary>
        /// Gets the next in-app message for a user 
        /// </summary>
        /// <param name="packageName">Package the user is coming from (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> GetNextMessageForAUserAsync(string packageName = null);

        /// <summary>
        /// Gets the next in-app message for a user 
        /// </summary>
        /// <param name="packageName">Package the user is coming from (optional)</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> GetNextMessageForAUserAsyncWithHttpInfo(string packageName = null);
        /// <summary>
        /// Raises a click event for an in-app message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> RaiseAClickEventForAnInAppMessageAsync(InAppMessageActionRequest action);

        /// <summary>
        /// Raises a click event for an in-app message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> RaiseAClickEventForAnInAppMessageAsyncWithHttpInfo(InAppMessageActionRequest action);
        /// <summary>
        /// Raises a close event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> RaiseACloseEventForAnInAppMessageAsync(InAppMessageActionRequest action);

        /// <summary>
        /// Raises a close event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> RaiseACloseEventForAnInAppMessageAsyncWithHttpInfo(InAppMessageActionRequest action);
        /// <summary>
        /// Raises an open event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> RaiseAnOpenEventForAnInAppMessageAsync(InAppMessageActionRequest action);

        /// <summary>
        /// Raises an open event for an In-App Message 
        /// </summary>
        /// <param name="action">Action to take</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> RaiseAnOpenEventForAnInAppMessageAsyncWithHttpInfo(InAppMessageActionRequest action);
        #endregion Asynchronous Operations
    }
}
