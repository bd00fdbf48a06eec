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
    public partial class SnippetFolderApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SnippetFolderApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public SnippetFolderApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Gets all the snippets 
        /// </summary>
        /// <returns>Task of List&lt;SnippetFolderItemModel&gt;</returns>
        public Task<List<SnippetFolderItemModel>> GetItemsAsync()
        {
            return CallAsync<List<SnippetFolderItemModel>>("GetItems", "/api/SnippetFolder/Items", Method.GET, null);
        }

        /// <summary>
        /// Creates new snippet(s) 
        /// </summary>
        /// <param name="request">Snippets to create</param>
        /// <returns>Task of List&lt;SnippetFolderItemModel&gt;</returns>
        public Task<List<SnippetFolderItemModel>> AddItemsAsync(List<SnippetFolderItemModel> request)
        {
            return CallAsync<List<SnippetFolderItemModel>>("AddItems", "/api/SnippetFolder/Items", Method.POST, request);
        }
    }
}
