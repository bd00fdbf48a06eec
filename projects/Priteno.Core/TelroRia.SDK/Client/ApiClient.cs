using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace TelroRia.SDK.Client
{
    /// <summary>
    /// API client is mainly responsible for making the HTTP call to the API backend.
    /// </summary>
    public partial class ApiClient
    {
        private readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient" /> class
        /// with the given base path.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        public ApiClient(string basePath)
        {
            if (String.IsNullOrEmpty(basePath))
                throw new ArgumentException("basePath cannot be empty");

            RestClient = new RestClient(basePath);
            Configuration = new Configuration(this);
        }

        /// <summary>
        /// Gets or sets the Configuration.
        /// </summary>
        /// <value>An instance of the Configuration.</value>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// Gets or sets the RestClient.
        /// </summary>
        /// <value>An instance of the RestClient</value>
        public RestClient RestClient { get; set; }

        /// <summary>
        /// Makes the asynchronous HTTP request and maps its answer: an error status becomes the exception
        /// that <paramref name="exceptionFactory"/> makes, a success the deserialized body.
        /// </summary>
        /// <param name="methodName">Name of the API method, for error messages.</param>
        /// <param name="path">URL path, with {name} segments filled from <paramref name="pathParams"/>.</param>
        /// <param name="method">HTTP method.</param>
        /// <param name="postBody">Object sent as the JSON body, or null.</param>
        /// <param name="exceptionFactory">Maps an error response to an exception.</param>
        /// <param name="pathParams">Path parameters.</param>
        /// <returns>The response.</returns>
        public async Task<ApiResponse<T>> CallApiAsync<T>(
            string methodName, string path, Method method, object postBody, ExceptionFactory exceptionFactory,
            IDictionary<string, string> pathParams = null)
        {
            var request = PrepareRequest(path, method, postBody, pathParams);
            var response = await RestClient.ExecuteAsync(request).ConfigureAwait(false);

            var exception = exceptionFactory?.Invoke(methodName, response);
            if (exception != null) throw exception;

            return new ApiResponse<T>((int)response.StatusCode,
                response.Headers.GroupBy(x => x.Name).ToDictionary(x => x.Key, x => x.First().Value?.ToString()),
                (T)Deserialize(response, typeof(T)));
        }

        private RestRequest PrepareRequest(string path, Method method, object postBody, IDictionary<string, string> pathParams)
        {
            var request = new RestRequest(path, method);
            request.AddHeader("Accept", "application/json");

            foreach (var param in pathParams ?? new Dictionary<string, string>())
                request.AddUrlSegment(param.Key, param.Value);

            if (postBody != null)
                request.AddParameter("application/json", Serialize(postBody), ParameterType.RequestBody);

            return request;
        }

        /// <summary>
        /// Deserialize the JSON string into a proper object.
        /// </summary>
        /// <param name="response">The HTTP response.</param>
        /// <param name="type">Object type.</param>
        /// <returns>Object representation of the JSON string.</returns>
        public object Deserialize(IRestResponse response, Type type)
        {
            if (type == typeof(string))
                return response.Content;

            if (string.IsNullOrEmpty(response.Content))
                return null;

            try
            {
                return JsonConvert.DeserializeObject(response.Content, type, serializerSettings);
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Serialize an input (model) into JSON string
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>JSON string.</returns>
        public string Serialize(object obj)
        {
            try
            {
                return obj != null ? JsonConvert.SerializeObject(obj) : null;
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }
    }
}
