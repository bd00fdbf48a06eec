// Stand-in for Outlook's primary interop assembly, Microsoft.Office.Interop.Outlook (not served by any registry here):
// the application, explorer and inspector windows, the selection and the mail item, with the members the code calls only
// (enum values as Outlook defines them). Outlook implements the interfaces inside its process; nothing here runs Outlook.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Application
    {
        string Version { get; }
        COMAddIns COMAddIns { get; }
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        // An Explorer or an Inspector.
        object ActiveWindow();
    }

    public interface Explorer
    {
        string Caption { get; }
        Selection Selection { get; }
        // The mail item being answered in the reading pane, and the Word document that edits it (Outlook 2013 and later).
        object ActiveInlineResponse { get; }
        object ActiveInlineResponseWordEditor { get; }
    }

    public interface Inspector
    {
        string Caption { get; }
        object CurrentItem { get; }
        OlEditorType EditorType { get; }
        // The Word document that edits the item.
        object WordEditor { get; }
        bool IsWordMail();
    }

    public interface Selection
    {
        int Count { get; }
    }

    public interface MailItem
    {
    }

    public enum OlEditorType
    {
        olEditorText = 1,
        olEditorHTML = 2,
        olEditorRTF = 3,
        olEditorWord = 4,
    }
}
