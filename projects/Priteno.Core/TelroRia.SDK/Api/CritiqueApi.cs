using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class CritiqueApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CritiqueApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public CritiqueApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Runs a critique of a text 
        /// </summary>
        /// <param name="request">Request to run the critique</param>
        /// <returns>Task of CritiqueAnalysisResponse</returns>
        public Task<CritiqueAnalysisResponse> PostAsync(CritiqueAnalysisRequest request)
        {
            return CallAsync<CritiqueAnalysisResponse>("Post", "/api/Critique", Method.POST, request);
        }
    }
}
