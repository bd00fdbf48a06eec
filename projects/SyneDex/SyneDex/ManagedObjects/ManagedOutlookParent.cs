using ManagedOffice;

namespace SyneDex.ManagedObjects
{
    // The base of 004's Outlook wrappers (SyneDex/ManagedObjects.cs), which 004 calls but does not define: the wrapped COM
    // object, typed, over 011's ManagedObject (which releases it on Dispose when it may).
    public abstract class ManagedOutlookParent<T> : ManagedObject where T : class
    {
        protected ManagedOutlookParent(T comObject, bool canDispose) : base(comObject, canDispose)
        {
        }

        public T ManagedObject => InnerObject as T;
    }

    // The halves of the partial ManagedExplorer and ManagedInspector that 004 lacks: their constructors.
    public partial class ManagedExplorer
    {
        public ManagedExplorer(Microsoft.Office.Interop.Outlook.Explorer comObject, bool canDispose) : base(comObject, canDispose)
        {
        }
    }

    public partial class ManagedInspector
    {
        public ManagedInspector(Microsoft.Office.Interop.Outlook.Inspector comObject, bool canDispose) : base(comObject, canDispose)
        {
        }
    }
}
