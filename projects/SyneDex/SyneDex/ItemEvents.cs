using ManagedOffice;

namespace SyneDex
{
    // The fields of the partial legacy InspectorEvents: the inspector's Word document and
    // Word's application, which it fills in when the inspector activates or closes and disposes.
    public partial class InspectorEvents
    {
        private ManagedDocument _wordEditor;
        private ManagedApplication _app;
    }
}
