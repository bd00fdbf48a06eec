using Microsoft.Office.Interop.Word;

namespace MiviDor
{
    // DocumentWindowManager's Initialize, which ThisAddIn's
    // startup calls to subscribe Word's document and window events to the manager's handlers for them and to register the
    // active document's window; the ribbon finds windows only once IsInitialized is set.
    internal partial class DocumentWindowManager
    {
        public void Initialize(Application application)
        {
            application.NewDocument += Application_NewDocument;
            application.DocumentOpen += Application_DocumentOpen;
            application.DocumentChange += Application_DocumentChange;
            application.WindowActivate += Application_WindowActivate;
            application.WindowDeactivate += Application_WindowDeactivate;
            IsInitialized = true;
            // A document already open when the add-in starts is registered now, as Word raises no event for it.
            Application_DocumentChange();
        }
    }
}
