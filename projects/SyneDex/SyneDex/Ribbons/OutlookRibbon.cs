using Microsoft.Office.Core;

namespace SyneDex.Ribbons
{
    // The half of the partial OutlookRibbon (SyneDex/Ribbons) that 004 lacks: its fields.
    public partial class OutlookRibbon
    {
        private readonly CustomUIBuilder _customUIBuilder;
        private IRibbonUI _ribbon;
        private bool _disposed;
        private string _ribbonLabel;
    }
}
