namespace AutomationCommon
{
    /// <summary>
    /// The application (or web app) that hosts the editor the app is attached to. Set by the code that builds
    /// <see cref="EditorInfo"/>; <see cref="Unknown"/> when no app-specific handling applies.
    /// </summary>
    public enum EditorApp
    {
        /// <summary>No known application.</summary>
        Unknown = 0,

        // Microsoft Office

        /// <summary>Microsoft Word.</summary>
        Word,

        /// <summary>Word 2016 and later.</summary>
        Word16,

        /// <summary>Word 2016 and later, "d" variant.</summary>
        Word16d,

        /// <summary>Word 2010.</summary>
        Word2010,

        /// <summary>Word 2013.</summary>
        Word2013,

        /// <summary>Word for Mac.</summary>
        WORD_FOR_MAC,

        /// <summary>Outlook (desktop).</summary>
        Outlook,

        /// <summary>Outlook mail in a web view (through IA2).</summary>
        OutlookMail,

        /// <summary>Windows Mail.</summary>
        Mail,

        /// <summary>OneNote.</summary>
        OneNote,

        /// <summary>OneNote 2013 (desktop).</summary>
        ONENOTE_2013_DESKTOP,

        /// <summary>LibreOffice.</summary>
        LibreOffice,

        // Browsers and hosts

        /// <summary>Google Chrome.</summary>
        CHROME,

        /// <summary>Microsoft Edge.</summary>
        EDGE,

        /// <summary>Mozilla Firefox.</summary>
        Firefox,

        /// <summary>Mozilla Thunderbird.</summary>
        Thunderbird,

        /// <summary>A web page in a browser.</summary>
        Web,

        /// <summary>A web app (through UIA).</summary>
        WebApp,

        /// <summary>A web view embedded in a desktop app.</summary>
        WebView,

        /// <summary>A UWP app.</summary>
        UWP,

        // Web apps and editor components

        /// <summary>Microsoft Teams.</summary>
        Teams,

        /// <summary>Slack.</summary>
        Slack,

        /// <summary>Notion.</summary>
        Notion,

        /// <summary>ClickUp.</summary>
        ClickUp,

        /// <summary>Quip.</summary>
        Quip,

        /// <summary>Slite.</summary>
        Slite,

        /// <summary>Obsidian.</summary>
        Obsidian,

        /// <summary>A CKEditor instance.</summary>
        CKEditor,

        /// <summary>TabNine.</summary>
        TabNine,

        /// <summary>Visual Studio Code.</summary>
        VSCode,

        /// <summary>The Monaco code editor.</summary>
        Monaco,
    }
}
