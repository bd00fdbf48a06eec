namespace MiviDor
{
    // The half of the partial WordSelectionWrapper (008 GaldeMex.OfficeAddin/WordSelectionWrapper.cs) that 008 lacks: the
    // document window whose selection or text it reads, set by its constructor.
    public partial class WordSelectionWrapper
    {
        private readonly ManagedOffice.ManagedWindow _window;
    }
}
