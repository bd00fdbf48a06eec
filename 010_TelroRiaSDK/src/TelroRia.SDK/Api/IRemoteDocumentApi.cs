using System;
using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IRemoteDocumentApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>RemoteDocumentModel</returns>
        RemoteDocumentModel GetRemoteDocumentModel(string storyChapterId, string websiteUrlHash, string websiteDomainHash, string documentHash, string startDocumentHash);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of RemoteDocumentModel</returns>
        ApiResponse<RemoteDocumentModel> GetRemoteDocumentModelWithHttpInfo(string storyChapterId, string websiteUrlHash, string websiteDomainHash, string documentHash, string startDocumentHash);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object RemoteDocumentPatch(long? id, JsonPatchDocumentRemoteDocumentModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> RemoteDocumentPatchWithHttpInfo(long? id, JsonPatchDocumentRemoteDocumentModel request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of RemoteDocumentModel</returns>
        System.Threading.Tasks.Task<RemoteDocumentModel> GetRemoteDocumentModelAsync(string storyChapterId, string websiteUrlHash, string websiteDomainHash, string documentHash, string startDocumentHash);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (RemoteDocumentModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<RemoteDocumentModel>> GetRemoteDocumentModelAsyncWithHttpInfo(string storyChapterId, string websiteUrlHash, string websiteDomainHash, string documentHash, string startDocumentHash);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> RemoteDocumentPatchAsync(long? id, JsonPatchDocumentRemoteDocumentModel request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> RemoteDocumentPatchAsyncWithHttpInfo(long? id, JsonPatchDocumentRemoteDocumentModel request);
    }
}
