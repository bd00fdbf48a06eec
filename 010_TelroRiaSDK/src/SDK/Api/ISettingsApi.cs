using System;
using System.Collections.Generic;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISettingsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <param name="request">Request to ignore</param>
        /// <returns>IgnorePattern</returns>
        IgnorePattern AddContextIgnoreHash(ContextIgnore request);

        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <param name="request">Request to ignore</param>
        /// <returns>ApiResponse of IgnorePattern</returns>
        ApiResponse<IgnorePattern> AddContextIgnoreHashWithHttpInfo(ContextIgnore request);
        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to ignore</param>
        /// <returns>IgnorePattern</returns>
        IgnorePattern AddIgnorePatterns(IgnorePattern request);

        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to ignore</param>
        /// <returns>ApiResponse of IgnorePattern</returns>
        ApiResponse<IgnorePattern> AddIgnorePatternsWithHttpInfo(IgnorePattern request);
        /// <summary>
        /// Saves over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of overused words to save</param>
        /// <returns></returns>
        object AddOverusedWords(List<UserOverusedWordModel> request);

        /// <summary>
        /// Saves over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of overused words to save</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> AddOverusedWordsWithHttpInfo(List<UserOverusedWordModel> request);
        /// <summary>
        /// Save patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to save</param>
        /// <returns></returns>
        object AddPatterns(List<UserPatternModel> request);

        /// <summary>
        /// Save patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to save</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> AddPatternsWithHttpInfo(List<UserPatternModel> request);
        /// <summary>
        /// Removes an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to stop ignoring</param>
        /// <returns></returns>
        object DeleteIgnorePatterns(IgnorePattern request);

        /// <summary>
        /// Removes an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to stop ignoring</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> DeleteIgnorePatternsWithHttpInfo(IgnorePattern request);
        /// <summary>
        /// Deletes over-used wrods 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of over-used words to delete</param>
        /// <returns></returns>
        object DeleteOverusedWords(List<UserOverusedWordModel> request);

        /// <summary>
        /// Deletes over-used wrods 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of over-used words to delete</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> DeleteOverusedWordsWithHttpInfo(List<UserOverusedWordModel> request);
        /// <summary>
        /// Removes a pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to remove</param>
        /// <returns></returns>
        object DeletePatterns(List<UserPatternModel> request);

        /// <summary>
        /// Removes a pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to remove</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> DeletePatternsWithHttpInfo(List<UserPatternModel> request);
        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="report"></param>
        /// <param name="category"></param>
        /// <param name="subcategory"> (optional)</param>
        /// <returns>List&lt;IgnorePattern&gt;</returns>
        List<IgnorePattern> GetIgnorePatterns(string report, string category, string subcategory = null);

        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="report"></param>
        /// <param name="category"></param>
        /// <param name="subcategory"> (optional)</param>
        /// <returns>ApiResponse of List&lt;IgnorePattern&gt;</returns>
        ApiResponse<List<IgnorePattern>> GetIgnorePatternsWithHttpInfo(string report, string category, string subcategory = null);
        /// <summary>
        /// Gets saved over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;UserOverusedWordModel&gt;</returns>
        List<UserOverusedWordModel> GetOverusedWords(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets saved over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;UserOverusedWordModel&gt;</returns>
        ApiResponse<List<UserOverusedWordModel>> GetOverusedWordsWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets a list of pattern categories 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;PatternCategoryModel&gt;</returns>
        List<PatternCategoryModel> GetPatternCategories(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets a list of pattern categories 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;PatternCategoryModel&gt;</returns>
        ApiResponse<List<PatternCategoryModel>> GetPatternCategoriesWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets a list of your patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>List&lt;UserPatternModel&gt;</returns>
        List<UserPatternModel> GetPatterns(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets a list of your patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>ApiResponse of List&lt;UserPatternModel&gt;</returns>
        ApiResponse<List<UserPatternModel>> GetPatternsWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AnalysisSettingsResponse</returns>
        AnalysisSettingsResponse GetSettings();

        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AnalysisSettingsResponse</returns>
        ApiResponse<AnalysisSettingsResponse> GetSettingsWithHttpInfo();
        /// <summary>
        /// Save account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Request to save settings</param>
        /// <returns></returns>
        object SaveSettings(SaveAnalysisSettingsRequest request);

        /// <summary>
        /// Save account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Request to save settings</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> SaveSettingsWithHttpInfo(SaveAnalysisSettingsRequest request);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <param name="request">Request to ignore</param>
        /// <returns>Task of IgnorePattern</returns>
        System.Threading.Tasks.Task<IgnorePattern> AddContextIgnoreHashAsync(ContextIgnore request);

        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <param name="request">Request to ignore</param>
        /// <returns>Task of ApiResponse (IgnorePattern)</returns>
        System.Threading.Tasks.Task<ApiResponse<IgnorePattern>> AddContextIgnoreHashAsyncWithHttpInfo(ContextIgnore request);
        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to ignore</param>
        /// <returns>Task of IgnorePattern</returns>
        System.Threading.Tasks.Task<IgnorePattern> AddIgnorePatternsAsync(IgnorePattern request);

        /// <summary>
        /// Adds an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to ignore</param>
        /// <returns>Task of ApiResponse (IgnorePattern)</returns>
        System.Threading.Tasks.Task<ApiResponse<IgnorePattern>> AddIgnorePatternsAsyncWithHttpInfo(IgnorePattern request);
        /// <summary>
        /// Saves over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of overused words to save</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> AddOverusedWordsAsync(List<UserOverusedWordModel> request);

        /// <summary>
        /// Saves over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of overused words to save</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> AddOverusedWordsAsyncWithHttpInfo(List<UserOverusedWordModel> request);
        /// <summary>
        /// Save patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to save</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> AddPatternsAsync(List<UserPatternModel> request);

        /// <summary>
        /// Save patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to save</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> AddPatternsAsyncWithHttpInfo(List<UserPatternModel> request);
        /// <summary>
        /// Removes an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to stop ignoring</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> DeleteIgnorePatternsAsync(IgnorePattern request);

        /// <summary>
        /// Removes an ignore pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Rule to stop ignoring</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> DeleteIgnorePatternsAsyncWithHttpInfo(IgnorePattern request);
        /// <summary>
        /// Deletes over-used wrods 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of over-used words to delete</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> DeleteOverusedWordsAsync(List<UserOverusedWordModel> request);

        /// <summary>
        /// Deletes over-used wrods 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">List of over-used words to delete</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> DeleteOverusedWordsAsyncWithHttpInfo(List<UserOverusedWordModel> request);
        /// <summary>
        /// Removes a pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to remove</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> DeletePatternsAsync(List<UserPatternModel> request);

        /// <summary>
        /// Removes a pattern 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">list of patterns to remove</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> DeletePatternsAsyncWithHttpInfo(List<UserPatternModel> request);
        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="report"></param>
        /// <param name="category"></param>
        /// <param name="subcategory"> (optional)</param>
        /// <returns>Task of List&lt;IgnorePattern&gt;</returns>
        System.Threading.Tasks.Task<List<IgnorePattern>> GetIgnorePatternsAsync(string report, string category, string subcategory = null);

        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="report"></param>
        /// <param name="category"></param>
        /// <param name="subcategory"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;IgnorePattern&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<IgnorePattern>>> GetIgnorePatternsAsyncWithHttpInfo(string report, string category, string subcategory = null);
        /// <summary>
        /// Gets saved over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;UserOverusedWordModel&gt;</returns>
        System.Threading.Tasks.Task<List<UserOverusedWordModel>> GetOverusedWordsAsync(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets saved over-used words 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;UserOverusedWordModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<UserOverusedWordModel>>> GetOverusedWordsAsyncWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets a list of pattern categories 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;PatternCategoryModel&gt;</returns>
        System.Threading.Tasks.Task<List<PatternCategoryModel>> GetPatternCategoriesAsync(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets a list of pattern categories 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;PatternCategoryModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<PatternCategoryModel>>> GetPatternCategoriesAsyncWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets a list of your patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of List&lt;UserPatternModel&gt;</returns>
        System.Threading.Tasks.Task<List<UserPatternModel>> GetPatternsAsync(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));

        /// <summary>
        /// Gets a list of your patterns 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="searchId"> (optional)</param>
        /// <param name="searchFilter"> (optional)</param>
        /// <param name="searchFields"> (optional)</param>
        /// <param name="searchOrderBy"> (optional)</param>
        /// <param name="searchOrderDir"> (optional)</param>
        /// <param name="searchTake"> (optional)</param>
        /// <param name="searchSkip"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;UserPatternModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<UserPatternModel>>> GetPatternsAsyncWithHttpInfo(long? searchId = default(long?), string searchFilter = null, string searchFields = null, string searchOrderBy = null, string searchOrderDir = null, int? searchTake = default(int?), int? searchSkip = default(int?));
        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of AnalysisSettingsResponse</returns>
        System.Threading.Tasks.Task<AnalysisSettingsResponse> GetSettingsAsync();

        /// <summary>
        /// Gets account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (AnalysisSettingsResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<AnalysisSettingsResponse>> GetSettingsAsyncWithHttpInfo();
        /// <summary>
        /// Save account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Request to save settings</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task<object> SaveSettingsAsync(SaveAnalysisSettingsRequest request);

        /// <summary>
        /// Save account level settings 
        /// </summary>
        /// <exception cref="TelroRia.SDK.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Request to save settings</param>
        /// <returns>Task of ApiResponse (void)</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> SaveSettingsAsyncWithHttpInfo(SaveAnalysisSettingsRequest request);
        #endregion Asynchronous Operations
    }
}
