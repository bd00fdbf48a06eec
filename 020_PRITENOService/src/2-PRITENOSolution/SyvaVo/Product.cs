/*
 * Defines the product kinds as an enum whose integer values are implicit and start at zero.
 */
namespace SyvaVo
{
    public enum PRITENOProduct
    {
        /// <summary>
        /// Unknown is first, so it equals zero and is the default value; inserting a member
        /// renumbers every later one.
        /// </summary>
        Unknown,
        WebEditor,
        Desktop,
        Office,
        ChromeExtension,
        DesktopSetapp,
        BeyondGrammar,
        GoogleDocs,
        SafariExtension,
        FirefoxExtension,
        EdgeExtension,
        GoogleDocsV2,
        MacWord,
        WindowsApp,
        MacApp,
    }
}
