namespace MiviDor
{
    // The add-in's Globals, which VSTO generates (normally into ThisAddIn.Designer.cs): the members the code
    // calls, Factory (DocumentWindow: Globals.Factory.GetVstoObject) and ThisAddIn (WordRibbon: HasShutdownStarted), both
    // set by ThisAddIn's constructor.
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory { get; set; }
    }
}
