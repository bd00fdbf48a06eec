using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// What every API class shares: its configuration, its exception factory and the call through its ApiClient
    /// </summary>
    public abstract class ApiBase : IApiAccessor
    {
        /// <summary>
        /// Initializes a new instance of the API class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        protected ApiBase(Configuration configuration)
        {
            this.Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            this.ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public ExceptionFactory ExceptionFactory { get; set; }

        /// <summary>
        /// Sends a request to <paramref name="path"/> and returns the body of the answer.
        /// </summary>
        protected async Task<T> CallAsync<T>(string methodName, string path, Method method, object body, IDictionary<string, string> pathParams = null)
        {
            var response = await this.Configuration.ApiClient
                .CallApiAsync<T>(methodName, path, method, body, this.ExceptionFactory, pathParams)
                .ConfigureAwait(false);
            return response.Data;
        }
    }
}
