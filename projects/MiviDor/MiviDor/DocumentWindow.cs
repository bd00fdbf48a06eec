namespace MiviDor
{
    // The half of the partial DocumentWindow (008 MiviDor/DocumentWindow.cs) that 008 lacks: the fields its constructor sets.
    internal partial class DocumentWindow
    {
        private readonly ManagedOffice.ManagedDocument _document;
        private readonly ManagedOffice.ManagedWindow _window;
        private readonly Microsoft.Office.Tools.Word.Document _vstoDoc;
    }
}
