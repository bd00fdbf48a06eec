// Stand-in for the UrlCombine package's UrlCombineLib.UrlCombine (the package is not served here).
namespace UrlCombineLib
{
    public static class UrlCombine
    {
        /// <summary>Joins a base URL and a relative path with exactly one '/' between them.</summary>
        public static string Combine(string baseUrl, string relativePath)
        {
            return Flurl.Url.Combine(baseUrl, relativePath);
        }
    }
}
