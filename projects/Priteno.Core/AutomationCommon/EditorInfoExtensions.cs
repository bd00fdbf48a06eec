using IA2Text;

namespace AutomationCommon
{
    /// <summary>
    /// Questions about an <see cref="EditorInfo"/> that depend on its type and app.
    /// </summary>
    public static class EditorInfoExtensions
    {
        /// <summary>
        /// Determines whether the editor is an email editor: an email body or an editor of a mail application.
        /// </summary>
        /// <param name="editorInfo">The editor.</param>
        /// <returns>True for email editors; false otherwise (also when <paramref name="editorInfo"/> is null).</returns>
        public static bool IsEmail(this EditorInfo editorInfo)
        {
            if (editorInfo == null)
            {
                return false;
            }

            switch (editorInfo.Type)
            {
                case EditorType.Email:
                case EditorType.OutlookMail:
                    return true;
            }

            switch (editorInfo.App)
            {
                case EditorApp.Outlook:
                case EditorApp.OutlookMail:
                case EditorApp.Mail:
                case EditorApp.Thunderbird:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether HTML can be pasted into the editor (from the clipboard's HTML format) and keeps its formatting.
        /// False for single-line fields, plain text controls and code editors, which get plain text instead.
        /// </summary>
        /// <param name="editorInfo">The editor.</param>
        /// <returns>True for rich text editors known to accept HTML; false otherwise (also when <paramref name="editorInfo"/> is null).</returns>
        public static bool GetCanPasteHtml(this EditorInfo editorInfo)
        {
            if (editorInfo == null)
            {
                return false;
            }

            // Fields that take plain text only, whatever app hosts them.
            switch (editorInfo.Type)
            {
                case EditorType.Header:
                case EditorType.Subject:
                case EditorType.Text:
                case EditorType.TextArea:
                case EditorType.URL:
                case EditorType.Spreadsheet:
                case EditorType.Excel:
                case EditorType.EditControl:
                case EditorType.RichEdit:
                case EditorType.RichEdit20W:
                case EditorType.RichEdit60W:
                case EditorType.WordPad:
                case EditorType.NotepadPP:
                case EditorType.Monaco:
                case EditorType.RemoteDocumentOnlyText:
                    return false;
            }

            switch (editorInfo.HtmlEditorType)
            {
                case HtmlEditorType.Input:
                case HtmlEditorType.Textarea:
                case HtmlEditorType.Native:
                    return false;
            }

            switch (editorInfo.App)
            {
                case EditorApp.VSCode:
                case EditorApp.Monaco:
                case EditorApp.TabNine:
                    return false;

                case EditorApp.Word:
                case EditorApp.Word16:
                case EditorApp.Word16d:
                case EditorApp.Word2010:
                case EditorApp.Word2013:
                case EditorApp.Outlook:
                case EditorApp.OutlookMail:
                case EditorApp.Mail:
                case EditorApp.Thunderbird:
                case EditorApp.OneNote:
                case EditorApp.ONENOTE_2013_DESKTOP:
                case EditorApp.LibreOffice:
                case EditorApp.Teams:
                case EditorApp.Slack:
                case EditorApp.Notion:
                case EditorApp.ClickUp:
                case EditorApp.Quip:
                case EditorApp.Slite:
                case EditorApp.CKEditor:
                    return true;
            }

            switch (editorInfo.Type)
            {
                // Rich document editors.
                case EditorType.Word:
                case EditorType.OneNote:
                case EditorType.OutlookMail:
                case EditorType.Email:
                case EditorType.LibreOffice:
                    return true;

                // Browser editors that are HTML (contenteditable) editors rather than inputs or text areas.
                case EditorType.Ordinary:
                case EditorType.Web:
                case EditorType.Chrome:
                case EditorType.Gecko:
                case EditorType.CONTENTEDITABLE:
                    return editorInfo.HtmlEditorType is HtmlEditorType.Default or HtmlEditorType.Quill or HtmlEditorType.Modern;

                default:
                    return false;
            }
        }
    }
}
