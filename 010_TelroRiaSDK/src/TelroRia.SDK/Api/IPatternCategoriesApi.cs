using System.Collections.Generic;
using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IPatternCategoriesApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;PatternCategoryModel&gt;</returns>
        List<PatternCategoryModel> Get(long? id = null, string filter = null, string fields = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;PatternCategoryModel&gt;</returns>
        ApiResponse<List<PatternCategoryModel>> GetWithHttpInfo(long? id = null, string filter = null, string fields = null);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;PatternCategoryModel&gt;</returns>
        System.Threading.Tasks.Task<List<PatternCategoryModel>> GetAsync(long? id = null, string filter = null, string fields = null);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;PatternCategoryModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<PatternCategoryModel>>> GetAsyncWithHttpInfo(long? id = null, string filter = null, string fields = null);
    }
}
