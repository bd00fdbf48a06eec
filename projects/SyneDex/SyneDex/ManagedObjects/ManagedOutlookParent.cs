using ManagedOffice;

namespace SyneDex.ManagedObjects
{
    // The base of the Outlook wrappers (SyneDex/ManagedObjects.cs): the wrapped COM
    // object, typed, over ManagedObject (which releases it on Dispose when it may).
    public abstract class ManagedOutlookParent<T> : ManagedObject where T : class
    {
        protected ManagedOutlookParent(T comObject, bool canDispose) : base(comObject, canDispose)
        {
        }

        public T ManagedObject => InnerObject as T;
    }

    // The partial ManagedExplorer's and ManagedInspector's constructors, which hand the window's
    // Close event to the wrapper's OnClose (its Close event), and Dispose, which lets go of it. (Through the events interface:
    // Close names a method too in Outlook's interop.)
    public partial class ManagedExplorer
    {
        public ManagedExplorer(Microsoft.Office.Interop.Outlook.Explorer comObject, bool canDispose) : base(comObject, canDispose)
        {
            ((Microsoft.Office.Interop.Outlook.ExplorerEvents_10_Event)comObject).Close += OnClose;
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
                ((Microsoft.Office.Interop.Outlook.ExplorerEvents_10_Event)ManagedObject).Close -= OnClose;
            base.Dispose(disposing);
        }
    }

    public partial class ManagedInspector
    {
        public ManagedInspector(Microsoft.Office.Interop.Outlook.Inspector comObject, bool canDispose) : base(comObject, canDispose)
        {
            ((Microsoft.Office.Interop.Outlook.InspectorEvents_10_Event)comObject).Close += OnClose;
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
                ((Microsoft.Office.Interop.Outlook.InspectorEvents_10_Event)ManagedObject).Close -= OnClose;
            base.Dispose(disposing);
        }
    }
}
