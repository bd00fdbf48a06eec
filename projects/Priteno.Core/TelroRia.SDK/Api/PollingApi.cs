using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api.Async
{
    /// <summary>
    /// An API whose analysis runs as a task on the server: the request is posted, then the task is polled until it is done
    /// </summary>
    /// <typeparam name="TRequest">The analysis request</typeparam>
    /// <typeparam name="TResponse">The analysis result</typeparam>
    /// <typeparam name="TAsyncResponse">The state of the task, holding the result once completed</typeparam>
    public abstract class PollingApi<TRequest, TResponse, TAsyncResponse> : ApiBase
        where TAsyncResponse : AsyncResponse<TResponse>
    {
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the API class for the endpoint at <paramref name="path"/>
        /// </summary>
        protected PollingApi(Configuration configuration, string path) : base(configuration)
        {
            _path = path;
        }

        /// <summary>
        /// Gets or sets how long to wait between two polls of a pending task.
        /// </summary>
        public TimeSpan PollInterval { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Submits a request and waits for its result 
        /// </summary>
        /// <param name="request">The analysis request</param>
        /// <returns>Task of the analysis result</returns>
        public async Task<TResponse> PostAsync(TRequest request)
        {
            var task = await CallAsync<TAsyncResponse>("Post", _path, Method.POST, request).ConfigureAwait(false);

            while (task.Status == AsyncResponse<TResponse>.StatusEnum.Pending)
            {
                await Task.Delay(PollInterval).ConfigureAwait(false);

                task = await CallAsync<TAsyncResponse>("Get", _path + "/{taskId}", Method.GET, null,
                    new Dictionary<string, string> { ["taskId"] = task.TaskId }).ConfigureAwait(false);
            }

            if (task.Status == AsyncResponse<TResponse>.StatusEnum.Failed)
            {
                throw new ApiException(500, "Error calling Get: " + task.Error, task.Error);
            }

            return task.Result;
        }
    }
}
