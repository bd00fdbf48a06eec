namespace SyneDex
{
    // The add-in's Globals, which VSTO generates (normally into ThisAddIn.Designer.cs): only the member the code
    // calls, ThisAddIn (OutlookRibbon: Globals.ThisAddIn.HasShutdownStarted), set when ThisAddIn is created.
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }
    }
}
