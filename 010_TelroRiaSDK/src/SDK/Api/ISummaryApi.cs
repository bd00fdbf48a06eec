using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISummaryApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Gets the status of a summary task 
        /// </summary>
        /// <param name="taskId">TaskId of the asynchronous request</param>
        /// <returns>AsyncResponseSummaryAnalysisResponse</returns>
        AsyncResponseSummaryAnalysisResponse Get(string taskId);

        /// <summary>
        /// Gets the status of a summary task 
        /// </summary>
        /// <param name="taskId">TaskId of the asynchronous request</param>
        /// <returns>ApiResponse of AsyncResponseSummaryAnalysisResponse</returns>
        ApiResponse<AsyncResponseSummaryAnalysisResponse> GetWithHttpInfo(string taskId);
        /// <summary>
        /// Submits a summary report request 
        /// </summary>
        /// <param name="requestp">Reqeust to run summary report</param>
        /// <returns>AsyncResponseSummaryAnalysisResponse</returns>
        AsyncResponseSummaryAnalysisResponse Post(SummaryAnalysisRequest requestp);

        /// <summary>
        /// Submits a summary report request 
        /// </summary>
        /// <param name="requestp">Reqeust to run summary report</param>
        /// <returns>ApiResponse of AsyncResponseSummaryAnalysisResponse</returns>
        ApiResponse<AsyncResponseSummaryAnalysisResponse> PostWithHttpInfo(SummaryAnalysisRequest requestp);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Gets the status of a summary task 
        /// </summary>
        /// <param name="taskId">TaskId of the asynchronous request</param>
        /// <returns>Task of AsyncResponseSummaryAnalysisResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseSummaryAnalysisResponse> GetAsync(string taskId);

        /// <summary>
        /// Gets the status of a summary task 
        /// </summary>
        /// <param name="taskId">TaskId of the asynchronous request</param>
        /// <returns>Task of ApiResponse (AsyncResponseSummaryAnalysisResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseSummaryAnalysisResponse>> GetAsyncWithHttpInfo(string taskId);
        /// <summary>
        /// Submits a summary report request 
        /// </summary>
        /// <param name="requestp">Reqeust to run summary report</param>
        /// <returns>Task of AsyncResponseSummaryAnalysisResponse</returns>
        System.Threading.Tasks.Task<AsyncResponseSummaryAnalysisResponse> PostAsync(SummaryAnalysisRequest requestp);

        /// <summary>
        /// Submits a summary report request 
        /// </summary>
        /// <param name="requestp">Reqeust to run summary report</param>
        /// <returns>Task of ApiResponse (AsyncResponseSummaryAnalysisResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AsyncResponseSummaryAnalysisResponse>> PostAsyncWithHttpInfo(SummaryAnalysisRequest requestp);
        #endregion Asynchronous Operations
    }
}
