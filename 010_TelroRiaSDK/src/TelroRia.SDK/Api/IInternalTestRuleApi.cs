using System.Threading.Tasks;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IInternalTestRuleApi : IApiAccessor
    {
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>TestRuleResponse</returns>
        TestRuleResponse Post(TestRuleRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of TestRuleResponse</returns>
        ApiResponse<TestRuleResponse> PostWithHttpInfo(TestRuleRequest request);
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of TestRuleResponse</returns>
        System.Threading.Tasks.Task<TestRuleResponse> PostAsync(TestRuleRequest request);

        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (TestRuleResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<TestRuleResponse>> PostAsyncWithHttpInfo(TestRuleRequest request);
    }
}
