using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IGuidesApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;GuideDTO&gt;</returns>
        List<GuideDTO> AddGuides(List<GuideDTO> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;GuideDTO&gt;</returns>
        ApiResponse<List<GuideDTO>> AddGuidesWithHttpInfo(List<GuideDTO> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object DeleteGuides(List<GuideDTO> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> DeleteGuidesWithHttpInfo(List<GuideDTO> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;GuideCategory&gt;</returns>
        List<GuideCategory> GetCategories();

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;GuideCategory&gt;</returns>
        ApiResponse<List<GuideCategory>> GetCategoriesWithHttpInfo();
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;GuideDTO&gt;</returns>
        List<GuideDTO> GetGuides(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;GuideDTO&gt;</returns>
        ApiResponse<List<GuideDTO>> GetGuidesWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object GuidesPatch(long? id, JsonPatchDocumentGuideDTO request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> GuidesPatchWithHttpInfo(long? id, JsonPatchDocumentGuideDTO request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;GuideDTO&gt;</returns>
        List<GuideDTO> UpdateGuides(List<GuideDTO> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;GuideDTO&gt;</returns>
        ApiResponse<List<GuideDTO>> UpdateGuidesWithHttpInfo(List<GuideDTO> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;GuideDTO&gt;</returns>
        System.Threading.Tasks.Task<List<GuideDTO>> AddGuidesAsync(List<GuideDTO> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;GuideDTO&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<GuideDTO>>> AddGuidesAsyncWithHttpInfo(List<GuideDTO> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> DeleteGuidesAsync(List<GuideDTO> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteGuidesAsyncWithHttpInfo(List<GuideDTO> request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;GuideCategory&gt;</returns>
        System.Threading.Tasks.Task<List<GuideCategory>> GetCategoriesAsync();

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;GuideCategory&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<GuideCategory>>> GetCategoriesAsyncWithHttpInfo();
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;GuideDTO&gt;</returns>
        System.Threading.Tasks.Task<List<GuideDTO>> GetGuidesAsync(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;GuideDTO&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<GuideDTO>>> GetGuidesAsyncWithHttpInfo(long? searchId = null, string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = null, int? searchSkip = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> GuidesPatchAsync(long? id, JsonPatchDocumentGuideDTO request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> GuidesPatchAsyncWithHttpInfo(long? id, JsonPatchDocumentGuideDTO request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;GuideDTO&gt;</returns>
        System.Threading.Tasks.Task<List<GuideDTO>> UpdateGuidesAsync(List<GuideDTO> request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;GuideDTO&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<GuideDTO>>> UpdateGuidesAsyncWithHttpInfo(List<GuideDTO> request);
    }
}
