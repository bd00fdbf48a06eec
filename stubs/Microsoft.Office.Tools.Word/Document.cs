// Stand-in for the VSTO runtime's Microsoft.Office.Tools.Word (not served by any registry here): the host item over a Word
// document (Globals.Factory.GetVstoObject), its save, deactivate and shutdown events and their arguments, with the
// members the code calls only. The VSTO runtime implements them inside Word; nothing here runs it.
using System;
using System.ComponentModel;

namespace Microsoft.Office.Tools.Word
{
    public interface Document
    {
        Microsoft.Office.Interop.Word.Document InnerObject { get; }
        bool Saved { get; }
        int CurrentRsid { get; }
        string FullName { get; }

        event SaveEventHandler BeforeSave;
        event WindowEventHandler Deactivate;
        event EventHandler Shutdown;
    }

    // Globals.Factory: makes the host item for a Word document.
    public interface ApplicationFactory
    {
        Document GetVstoObject(Microsoft.Office.Interop.Word.Document document);
    }

    public delegate void SaveEventHandler(object sender, SaveEventArgs e);

    public delegate void WindowEventHandler(object sender, WindowEventArgs e);

    public class SaveEventArgs : CancelEventArgs
    {
        // Whether Word shows the Save As dialog for this save.
        public bool ShowSaveAsDialog { get; set; }
    }

    public class WindowEventArgs : EventArgs
    {
    }
}
