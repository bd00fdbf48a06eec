using System.Collections.Generic;
using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IInternalDiagnosticsApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;TupleInt32String&gt;</returns>
        List<TupleInt32String> Get();

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;TupleInt32String&gt;</returns>
        ApiResponse<List<TupleInt32String>> GetWithHttpInfo();
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;TupleInt32String&gt;</returns>
        System.Threading.Tasks.Task<List<TupleInt32String>> GetAsync();

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;TupleInt32String&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<TupleInt32String>>> GetAsyncWithHttpInfo();
    }
}
