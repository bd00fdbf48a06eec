namespace CalnoVex
{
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
        SystemTrayIcon,
        Widget,
        StoryEditingPopup,
        ReportsArchive,
        StoryEditingFakeDoor,
        CritiqueTip,
        ManuscriptAnalysisLauncher,
        CritiqueLauncher,
        ReportReadyPopup,
        PremiumFeatures
    }

    public enum ProductMetricsType
    {
        UIAction,
        ReportAction,
        SettingChangedAction,
        EditAction,
        MenuAction,
        Blob
    }

    public static class EventNames
    {
        public const string UnblockApp = "Unblock App";
        public const string UnblockTemporarilyBlockedApp = "Unblock Temporarily Blocked App";
    }

    public enum FeatureName
    {
        ExtendedRephrase,
        SparkContinue,
        CritiqueAI
    }
}
