// Stand-in for Outlook's primary interop assembly, Microsoft.Office.Interop.Outlook (not served by any registry here):
// the application, explorer and inspector windows and their events, the selection and the mail item, with the members the code calls only
// (enum values as Outlook defines them). Outlook implements the interfaces inside its process; nothing here runs Outlook.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Application : ApplicationEvents_11_Event
    {
        string Version { get; }
        Explorers Explorers { get; }
        Inspectors Inspectors { get; }
        COMAddIns COMAddIns { get; }
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        // An Explorer or an Inspector.
        object ActiveWindow();
    }

    public interface Explorer : ExplorerEvents_10_Event
    {
        string Caption { get; }
        Selection Selection { get; }
        // The mail item being answered in the reading pane, and the Word document that edits it (Outlook 2013 and later).
        object ActiveInlineResponse { get; }
        object ActiveInlineResponseWordEditor { get; }
    }

    public interface Inspector : InspectorEvents_10_Event
    {
        string Caption { get; }
        object CurrentItem { get; }
        OlEditorType EditorType { get; }
        // The Word document that edits the item.
        object WordEditor { get; }
        bool IsWordMail();
    }

    // The events the add-in handles (the PIA's source interfaces and their delegates, as Outlook names them).
    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
    }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);

    public interface Explorers : ExplorersEvents_Event
    {
    }

    public interface ExplorersEvents_Event
    {
        event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }

    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

    public interface Inspectors : InspectorsEvents_Event
    {
    }

    public interface InspectorsEvents_Event
    {
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_ActivateEventHandler Activate;
        event ExplorerEvents_10_DeactivateEventHandler Deactivate;
        event ExplorerEvents_10_CloseEventHandler Close;
        event ExplorerEvents_10_InlineResponseEventHandler InlineResponse;
        event ExplorerEvents_10_InlineResponseCloseEventHandler InlineResponseClose;
    }

    public delegate void ExplorerEvents_10_ActivateEventHandler();
    public delegate void ExplorerEvents_10_DeactivateEventHandler();
    public delegate void ExplorerEvents_10_CloseEventHandler();
    public delegate void ExplorerEvents_10_InlineResponseEventHandler(object Item);
    public delegate void ExplorerEvents_10_InlineResponseCloseEventHandler();

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_ActivateEventHandler Activate;
        event InspectorEvents_10_DeactivateEventHandler Deactivate;
        event InspectorEvents_10_CloseEventHandler Close;
    }

    public delegate void InspectorEvents_10_ActivateEventHandler();
    public delegate void InspectorEvents_10_DeactivateEventHandler();
    public delegate void InspectorEvents_10_CloseEventHandler();

    public interface Selection
    {
        int Count { get; }
    }

    public interface MailItem
    {
    }

    public enum OlEditorType
    {
        olEditorWord = 4,
    }
}
