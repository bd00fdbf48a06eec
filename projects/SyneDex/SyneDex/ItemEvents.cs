using ManagedOffice;

namespace SyneDex
{
    // The half of the partial legacy InspectorEvents (SyneDex/ItemEvents.cs) that 004 lacks: the inspector's Word document and
    // Word's application, which it fills in when the inspector activates or closes and disposes.
    public partial class InspectorEvents
    {
        private ManagedDocument _wordEditor;
        private ManagedApplication _app;
    }
}
