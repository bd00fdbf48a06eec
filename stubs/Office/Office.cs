// Stand-in for Office core interop, office.dll (Microsoft.Office.Core; not served by any registry here): the ribbon
// interfaces (IRibbonExtensibility, IRibbonUI, IRibbonControl), command bars, document properties and COM add-ins, with the
// members the code calls only.
// Office implements them inside its process; nothing here runs Office.
using System.Collections;

namespace Microsoft.Office.Core
{
    public interface CommandBar
    {
        CommandBarControls Controls { get; }
    }

    public interface CommandBars : IEnumerable
    {
        CommandBar this[object Index] { get; }
    }

    public interface CommandBarControl
    {
        string Caption { get; set; }
        void Delete(object Temporary = null);
    }

    public interface CommandBarControls : IEnumerable
    {
        CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null);
    }

    public interface COMAddIn
    {
        string Description { get; set; }
        bool Connect { get; set; }
    }

    public interface COMAddIns : IEnumerable
    {
    }

    public interface DocumentProperty
    {
        object Value { get; set; }
    }

    public interface DocumentProperties : IEnumerable
    {
        DocumentProperty this[object Index] { get; }
    }

    public enum MsoControlType
    {
    }

    // The Ribbon XML ribbon: Office asks the add-in's ribbon object for its XML, hands it the ribbon to invalidate in the
    // onLoad callback, and passes the control to each callback.
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }
}
