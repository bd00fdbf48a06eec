namespace MiviDor
{
    // The add-in's Globals, which VSTO generates (normally into ThisAddIn.Designer.cs) and 008 lacks: only the member the
    // compiled code calls, Factory (DocumentWindow: Globals.Factory.GetVstoObject). Globals.ThisAddIn is left out: the
    // entry class MiviDor.ThisAddIn exists nowhere.
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory { get; set; }
    }
}
