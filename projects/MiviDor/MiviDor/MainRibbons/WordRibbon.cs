using BrideDor.StoryEdit;
using Microsoft.Office.Core;

namespace MiviDor.MainRibbons
{
    // The half of the partial WordRibbon (008 PWABackground/PWA_SDK/MiviDorCS/MainRibbons/WordRibbon.cs) that 008 lacks: the
    // fields it uses. CritiqueItemLabel is the story-edit menu's label, which the report-ready popup also looks for by name
    // in the ribbon; its text is not in the tree, so it is named after the feature (FeatureToggle "StoryEditingProduction").
    // The open popup is a BrideDor.Views.Controls.ReportReadyPopup, held as dynamic (object) so that the ribbon's class loads
    // where WPF's types cannot (Mono, which runs the tests of GetCustomUI).
    public partial class WordRibbon
    {
        private const string CritiqueItemLabel = "Story Editing";

        private IRibbonUI _ribbon;
        private string _ribbonLabel;
        private ReportNotificationService _reportNotificationService;
        private dynamic _openReportReadyPopup;
        private bool _showReportReadyPopupInProgress;
    }
}
