// Stand-in for the VSTO runtime's Microsoft.Office.Tools.Common (namespace Microsoft.Office.Tools; not served by any registry
// here): the add-in's custom task panes, with the members the code calls only. The VSTO runtime implements them inside Office;
// nothing here runs it.
namespace Microsoft.Office.Tools
{
    // One task pane docked in an Office window.
    public interface CustomTaskPane
    {
        bool Visible { get; set; }
    }

    // The add-in's task panes (ThisAddIn.CustomTaskPanes), handed to the task pane manager.
    public interface CustomTaskPaneCollection
    {
    }
}
