using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class InAppApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InAppApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public InAppApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Gets the next in-app message for a user 
        /// </summary>
        /// <param name="packageName">Package the user is coming from (optional)</param>
        /// <returns>Task of the message (JSON), or null when there is none</returns>
        public Task<object> GetNextMessageForAUserAsync(string packageName = null)
        {
            return CallAsync<object>("GetNextMessageForAUser", "/api/InApp/Next/{packageName}", Method.GET, null,
                new System.Collections.Generic.Dictionary<string, string> { ["packageName"] = packageName ?? string.Empty });
        }
    }
}
