namespace AutomationCommon
{
    /// <summary>
    /// The kind of editor the app is attached to: a kind of field (ordinary, email, header, …) or the editor
    /// control/application whose text access needs its own handling. Set by the code that builds <see cref="EditorInfo"/>.
    /// </summary>
    public enum EditorType
    {
        // Kinds of fields

        /// <summary>An ordinary (web or IA2) text field with no special handling. The default.</summary>
        Ordinary = 0,

        /// <summary>An email body (e.g. Thunderbird's compose window).</summary>
        Email,

        /// <summary>A header field, e.g. the subject or title field of an Outlook item.</summary>
        Header,

        /// <summary>A subject field.</summary>
        Subject,

        /// <summary>A plain text control.</summary>
        Text,

        /// <summary>A spreadsheet cell editor.</summary>
        Spreadsheet,

        /// <summary>A document control (UIA document).</summary>
        Document,

        /// <summary>A web editor.</summary>
        Web,

        /// <summary>A product (web app) editor.</summary>
        Product,

        /// <summary>An editor only attached under app-specific rules (e.g. Visual Studio's commit comment).</summary>
        Custom,

        /// <summary>An HTML text area.</summary>
        TextArea,

        /// <summary>A contenteditable element whose text must be read by character count.</summary>
        CONTENTEDITABLE,

        /// <summary>A URL/address field.</summary>
        URL,

        /// <summary>A remote document of which only the text is reachable (no ranges are tracked).</summary>
        RemoteDocumentOnlyText,

        // Office and other document editors

        /// <summary>Microsoft Word (UIA).</summary>
        Word,

        /// <summary>Word for Mac.</summary>
        WORD_FOR_MAC,

        /// <summary>Microsoft Excel.</summary>
        Excel,

        /// <summary>Microsoft PowerPoint.</summary>
        PowerPoint,

        /// <summary>Microsoft OneNote.</summary>
        OneNote,

        /// <summary>Microsoft Access.</summary>
        Access,

        /// <summary>Outlook mail (the IA2 mail editor).</summary>
        OutlookMail,

        /// <summary>A RichEdit control.</summary>
        RichEdit,

        /// <summary>A RichEdit20W window class control.</summary>
        RichEdit20W,

        /// <summary>A RichEdit60W window class control.</summary>
        RichEdit60W,

        /// <summary>A Win32 Edit control.</summary>
        EditControl,

        /// <summary>WordPad.</summary>
        WordPad,

        /// <summary>Notepad++.</summary>
        NotepadPP,

        /// <summary>OpenOffice (Qt based, through UIA).</summary>
        OpenOffice,

        /// <summary>LibreOffice (through IA2).</summary>
        LibreOffice,

        /// <summary>Scrivener.</summary>
        Scrivener,

        /// <summary>Adobe InDesign.</summary>
        Indesign,

        /// <summary>Foxit PDF editor.</summary>
        FoxIt,

        /// <summary>Adobe Acrobat.</summary>
        Acrobat,

        /// <summary>PDF Express.</summary>
        PDFExpress,

        // Browser engines and editor components

        /// <summary>A Chromium editor (through IA2).</summary>
        Chrome,

        /// <summary>A Gecko (Firefox, Thunderbird) editor (through IA2).</summary>
        Gecko,

        /// <summary>Firefox.</summary>
        Firefox,

        /// <summary>Opera.</summary>
        Opera,

        /// <summary>An IA2 editor whose text can be replaced directly and is selected like WordPad's.</summary>
        CstEditor,

        /// <summary>The Monaco code editor.</summary>
        Monaco,

        /// <summary>A UIA editor whose ranges must be updated whenever they change.</summary>
        UIA_YellowBlade,

        /// <summary>An IA2 editor found from its window rather than from a focus event.</summary>
        IA2_FromWindow,
    }
}
