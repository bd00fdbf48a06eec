using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IMetricsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Save daily metrics 
        /// </summary>
        /// <param name="request">Request for saving metrics</param>
        /// <returns>bool?</returns>
        bool? Post(DailyMetricRequest request);

        /// <summary>
        /// Save daily metrics 
        /// </summary>
        /// <param name="request">Request for saving metrics</param>
        /// <returns>ApiResponse of bool?</returns>
        ApiResponse<bool?> PostWithHttpInfo(DailyMetricRequest request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Save daily metrics 
        /// </summary>
        /// <param name="request">Request for saving metrics</param>
        /// <returns>Task of bool?</returns>
        System.Threading.Tasks.Task<bool?> PostAsync(DailyMetricRequest request);

        /// <summary>
        /// Save daily metrics 
        /// </summary>
        /// <param name="request">Request for saving metrics</param>
        /// <returns>Task of ApiResponse (bool?)</returns>
        System.Threading.Tasks.Task<ApiResponse<bool?>> PostAsyncWithHttpInfo(DailyMetricRequest request);
        #endregion Asynchronous Operations
    }
}
