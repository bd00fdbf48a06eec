using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class RephraseApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RephraseApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public RephraseApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Retrieve rephrase suggestions 
        /// </summary>
        /// <param name="request">Text to rephrase</param>
        /// <returns>Task of RephraseResponse</returns>
        public Task<RephraseResponse> PostAsync(RephraseRequest request)
        {
            return CallAsync<RephraseResponse>("Post", "/api/Rephrase", Method.POST, request);
        }
    }
}
