namespace MiviDor
{
    // The fields of the partial DocumentWindow, which its constructor sets.
    internal partial class DocumentWindow
    {
        private readonly ManagedOffice.ManagedDocument _document;
        private readonly ManagedOffice.ManagedWindow _window;
        private readonly Microsoft.Office.Tools.Word.Document _vstoDoc;
    }
}
