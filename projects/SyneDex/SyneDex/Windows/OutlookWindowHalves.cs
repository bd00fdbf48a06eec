using Outlook = Microsoft.Office.Interop.Outlook;

namespace SyneDex
{
    // The partial ExplorerWindow's and InspectorWindow's SubscribeEvents,
    // which hands the window's Activate, Deactivate and Close to OutlookWindowBase, and an explorer's inline reply opening and
    // closing to OnInlineResponse and OnInlineResponseClose.
    internal partial class ExplorerWindow
    {
        private void SubscribeEvents()
        {
            // Through the events interface: Explorer's Activate and Close name methods too in Outlook's interop.
            var explorer = (Outlook.ExplorerEvents_10_Event)Explorer.ManagedObject;
            explorer.Activate += OnActivate;
            explorer.Deactivate += OnDeactivate;
            explorer.InlineResponse += OnInlineResponse;
            explorer.InlineResponseClose += OnInlineResponseClose;
            Explorer.Close += OnClose;
        }
    }

    internal partial class InspectorWindow
    {
        private void SubscribeEvents()
        {
            var inspector = (Outlook.InspectorEvents_10_Event)Inspector.ManagedObject;
            inspector.Activate += OnActivate;
            inspector.Deactivate += OnDeactivate;
            Inspector.Close += OnClose;
        }
    }
}
