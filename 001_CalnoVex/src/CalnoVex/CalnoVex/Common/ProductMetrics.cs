/*
 * Vocabularies for product-usage telemetry: where an action happened, what kind of action it was,
 * fixed event names, and which feature it concerns. AppInsights.TrackEvent turns these enum values
 * into text with ToString, so member names, not their numbers, reach the telemetry properties, and
 * renaming a member changes the recorded value.
 */
namespace CalnoVex
{
    /// <summary>
    /// Sent as the "location" property of a metrics event whenever the caller passes one.
    /// </summary>
    public enum ProductMetricsLocation
    {
        StartApp,
        TopToolBar,
        ReportSideBar,
        ChapterBar,
        ErrorPopup,
        HtmlReportPanel,
        HtmlReportSidebar,
        HelpPopup,
        ThesaurusPopup,
        WordExplorerPopup,
        Editor,
        MainMenu,
        ShareDocPopup,
        GoalsSidebar,
        TeamSwitcher,
        DocumentSidebar,
        UploadRedirectPopup,
        SimplifiedSidebar,
        ImprovementsDashboard,
        SmartTemplatePopup,
        SparkPopup,
        PrivacyPopup,
        RephraseToolbar,
        RephrasePopup,
        RealtimeSidebar,
        SettingsWindow,
        OfficeHomeTab,
        EnableRealTimeDialog,
        TrayIcon,
        Widget,
        StoryEditingPopup,
        ReportsArchive,
        StoryEditingFakeDoor,
        CritiqueTip,
        ManuscriptAnalysisLauncher,
        CritiqueLauncher,
        ReportReadyPopup,
        PremiumFeatures,
        AddInStoryEditing,
        CTAGetCritiqueRunAnyway,
        CritiqueReportsTip,
        DesktopReports,
        MSOffice365,
        RealtimeSuggestion,
        RealtimeSummaryPanel,
        SettingsWindowOptionsView,
        Sidebar,
        StoryEditFeedbackHistoryCritiqueButton,
        TaskBarAvatar,
        WidgetDragAndDrop,
        TabHome,
        Ribbon,
        Realtime,
        StoryEditIntro,
        TelroRiaTab,
        StoryEditMenu
    }

    /// <summary>
    /// Its name becomes both the "type" property and the event name given to the metrics client, so
    /// each member is a separate event name there.
    /// </summary>
    public enum ProductMetricsType
    {
        UIActions,
        ReportAction,
        SettingChangedAction,
        EditAction,
        MenuAction,
        Blob,
        Action,
        AppClick,
        Command,
        Default,
        Event,
        Page,
        UI,
        Usage,
        UserAction,
        View,
        RealtimeOption,
        Click
    }

    /// <summary>
    /// Fixed event-name strings kept as constants so callers share one spelling.
    /// </summary>
    public static class EventNames
    {
        public const string UnblockApp = "Unblock App";
        public const string UnblockTemporarilyBlockedApp = "Unblock Temporarily Blocked App";
    }

    /// <summary>
    /// Recorded as the "featureName" property when a caller supplies one.
    /// </summary>
    public enum FeatureName
    {
        ExtendedRephrase,
        SparkContinue,
        CritiqueAI
    }
}
