using Microsoft.Office.Core;

namespace SyneDex.Ribbons
{
    // The fields of the partial OutlookRibbon.
    public partial class OutlookRibbon
    {
        private readonly CustomUIBuilder _customUIBuilder;
        private IRibbonUI _ribbon;
        private bool _disposed;
        private string _ribbonLabel;
    }
}
