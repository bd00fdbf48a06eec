using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class SmartTemplateApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTemplateApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public SmartTemplateApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Retrieve smart template for the text provided 
        /// </summary>
        /// <param name="request">Text to get template for</param>
        /// <returns>Task of SmartTemplateResponse</returns>
        public Task<SmartTemplateResponse> PostAsync(SmartTemplateRequest request)
        {
            return CallAsync<SmartTemplateResponse>("Post", "/api/SmartTemplate", Method.POST, request);
        }
    }
}
