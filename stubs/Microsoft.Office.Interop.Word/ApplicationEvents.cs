// Stand-in for Word's ApplicationEvents4 source interface in Microsoft.Office.Interop.Word (not served by any registry here):
// the Application events the add-in subscribes to (ThisAddIn's startup) and their delegates, as the interop assembly names
// them. Word raises them inside its process; nothing here runs Word.
namespace Microsoft.Office.Interop.Word
{
    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_NewDocumentEventHandler NewDocument;
        event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
        event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;
        event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;
    }

    public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);

    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);

    public delegate void ApplicationEvents4_DocumentChangeEventHandler();

    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);

    public delegate void ApplicationEvents4_WindowDeactivateEventHandler(Document Doc, Window Wn);

    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);
}
