using ManagedOffice;

namespace SyneDex
{
    // The half of the partial OutlookSelectionWrapper (SyneDex/Word/Helpers) that 004 lacks: the message's Word document it reads.
    public partial class OutlookSelectionWrapper
    {
        private readonly ManagedDocument _activeDoc;
    }
}
