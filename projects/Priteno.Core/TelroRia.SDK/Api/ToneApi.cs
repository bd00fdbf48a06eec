using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class ToneApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToneApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public ToneApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Gets the main tones of a text from its paragraphs' statistics 
        /// </summary>
        /// <returns>Task of GetMainTonesResponse</returns>
        public Task<GetMainTonesResponse> GetMainTonesAsync(GetMainTonesRequest request)
        {
            return CallAsync<GetMainTonesResponse>("GetMainTones", "/api/Tones/Main", Method.POST, request);
        }
    }
}
