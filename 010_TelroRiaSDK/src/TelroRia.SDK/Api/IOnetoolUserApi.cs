using System;
using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IOnetoolUserApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object OnetoolUserCreate(OnetoolUserModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> OnetoolUserCreateWithHttpInfo(OnetoolUserModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object OnetoolUserDelete(OnetoolIdModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> OnetoolUserDeleteWithHttpInfo(OnetoolIdModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object OnetoolUserGetUser(OnetoolIdModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> OnetoolUserGetUserWithHttpInfo(OnetoolIdModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object OnetoolUserLogin(OnetoolIdModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> OnetoolUserLoginWithHttpInfo(OnetoolIdModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object OnetoolUserUpdate(OnetoolUserModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> OnetoolUserUpdateWithHttpInfo(OnetoolUserModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> OnetoolUserCreateAsync(OnetoolUserModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> OnetoolUserCreateAsyncWithHttpInfo(OnetoolUserModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> OnetoolUserDeleteAsync(OnetoolIdModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> OnetoolUserDeleteAsyncWithHttpInfo(OnetoolIdModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> OnetoolUserGetUserAsync(OnetoolIdModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> OnetoolUserGetUserAsyncWithHttpInfo(OnetoolIdModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> OnetoolUserLoginAsync(OnetoolIdModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> OnetoolUserLoginAsyncWithHttpInfo(OnetoolIdModel model);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> OnetoolUserUpdateAsync(OnetoolUserModel model);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> OnetoolUserUpdateAsyncWithHttpInfo(OnetoolUserModel model);
    }
}
