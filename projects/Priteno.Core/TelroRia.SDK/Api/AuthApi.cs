using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class AuthApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public AuthApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Gets the details of the user a session belongs to 
        /// </summary>
        /// <param name="sessionInfo">The signed-in session</param>
        /// <returns>Task of AppUserDetails</returns>
        public Task<AppUserDetails> GetUserDetailsAsync(SessionInfo sessionInfo)
        {
            return CallAsync<AppUserDetails>("GetUserDetails", "/api/Auth/UserDetails", Method.POST, sessionInfo);
        }
    }
}
