namespace MiviDor
{
    // The fields of the partial WordSaveHandler: the
    // watched VSTO document and the AfterSave event's delegate, which is raised with the Word document
    // (DocumentWindow.WordSaveHandler_AfterSave(Document)).
    public partial class WordSaveHandler
    {
        public delegate void AfterSaveEventHandler(Microsoft.Office.Interop.Word.Document doc);

        private readonly Microsoft.Office.Tools.Word.Document _doc;
    }
}
