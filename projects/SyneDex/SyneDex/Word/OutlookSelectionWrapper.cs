using ManagedOffice;

namespace SyneDex
{
    // The field of the partial OutlookSelectionWrapper: the message's Word document it reads.
    public partial class OutlookSelectionWrapper
    {
        private readonly ManagedDocument _activeDoc;
    }
}
