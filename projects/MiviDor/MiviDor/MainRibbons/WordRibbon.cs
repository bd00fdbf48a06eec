using BrideDor.StoryEdit;
using BrideDor.Views.Controls;
using Microsoft.Office.Core;

namespace MiviDor.MainRibbons
{
    // The fields of the partial WordRibbon. CritiqueItemLabel is the story-edit menu's label, which the report-ready popup
    // also looks for by name in the ribbon; it is named after the feature (FeatureToggle "StoryEditingProduction").
    public partial class WordRibbon
    {
        private const string CritiqueItemLabel = "Story Editing";

        private IRibbonUI _ribbon;
        private string _ribbonLabel;
        private ReportNotificationService _reportNotificationService;
        private ReportReadyPopup _openReportReadyPopup;
        private bool _showReportReadyPopupInProgress;
    }
}
