namespace MiviDor
{
    // The field of the partial WordSelectionWrapper: the
    // document window whose selection or text it reads, set by its constructor.
    public partial class WordSelectionWrapper
    {
        private readonly ManagedOffice.ManagedWindow _window;
    }
}
