using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITokenizeApi : IApiAccessor
    {
        /// <summary>
        /// Splits a text into tokens 
        /// </summary>
        /// <param name="text">The text to split</param>
        /// <returns>Task of List&lt;TokenModel&gt;</returns>
        Task<List<TokenModel>> TokenizePostAsync(string text);
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class TokenizeApi : ApiBase, ITokenizeApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenizeApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public TokenizeApi(Configuration configuration) : base(configuration)
        {
        }

        /// <inheritdoc />
        public Task<List<TokenModel>> TokenizePostAsync(string text)
        {
            return CallAsync<List<TokenModel>>("TokenizePost", "/api/Tokenize", Method.POST, text);
        }
    }
}
