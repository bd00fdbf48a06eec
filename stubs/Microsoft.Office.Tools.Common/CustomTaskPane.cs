// Stand-in for the VSTO runtime's Microsoft.Office.Tools.Common (namespace Microsoft.Office.Tools; not served by any registry
// here): the add-in's custom task panes, with the members the code calls only. The VSTO runtime implements them inside Office;
// nothing here runs it.
using System;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    // One task pane docked in an Office window.
    public interface CustomTaskPane : IDisposable
    {
        bool Visible { get; set; }
        int Width { get; set; }
        UserControl Control { get; }
        event EventHandler VisibleChanged;
    }

    // The add-in's task panes (ThisAddIn.CustomTaskPanes), handed to the task pane manager.
    public interface CustomTaskPaneCollection
    {
        // A pane showing control, titled title, in the Office window (Word's Window, Outlook's Explorer or Inspector).
        CustomTaskPane Add(UserControl control, string title, object window);
        bool Remove(CustomTaskPane customTaskPane);
    }
}
