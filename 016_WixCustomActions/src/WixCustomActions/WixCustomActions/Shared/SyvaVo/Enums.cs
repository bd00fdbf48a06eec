/*
 * Maps each product kind to a fixed integer; Unknown is zero, the default for any unset field.
 */
namespace SyvaVo
{
    public enum PRITENOProduct
    {
        Unknown = 0,
        WebEditor = 1,
        Desktop = 2,
        Office = 3,
        ChromeExtension = 4,
        DesktopSetapp = 5,
        BeyondGrammar = 6,
        GoogleDocs = 7,
        SafariExtension = 8,
        FirefoxExtension = 9,
        EdgeExtension = 10,
        GoogleDocsV2 = 11,
        MacWord = 12,
        WindowsApp = 13,
        MacApp = 14,
        IOS = 15,
        Android = 16,
        WinOutlook = 17,
        Word = 18,
        Outlook = 19,
        PowerPoint = 20,
        /// <summary>
        /// Alias of WindowsApp (13): both names compare equal, and turning 13 into text may give
        /// either name.
        /// </summary>
        OfficeAddin = WindowsApp,
    }
}
