using System;
using System.Threading.Tasks;
using AutomationCommon;
using BrideDor.StoryEdit;
using BrideDor.ViewModels;
using MelmeFen.HighlightsOverlay;
using PRITENOTextObjectModel;
using ZallaFen.Reports;

namespace ZallaFen
{
    /// <summary>
    /// An editor of another app that the desktop app is attached to (AttachedEditorBase): its text, its analysis
    /// and the side panels shown beside it.
    /// </summary>
    public interface IAttachedEditor : BrideDor.IDocumentProvider, IDisposable
    {
        EditorInfo EditorInfo { get; }

        nint ParentHwnd { get; }

        nint GetHwnd();

        IAutomationTextEditor TextEditor { get; }

        ITaskRunner TextTaskRunner { get; }

        AnalysisViewModel AnalysisVM { get; }

        ReportManager ReportManager { get; }

        bool SupportsReports { get; }

        bool HasOpenPopups { get; }

        bool IsFeedbackHistoryOpen { get; }

        Task<bool> StartRealtimeAsync();

        Task ShowRealtimePanelAsync();

        void CloseRealtimePanel();

        Task ShowReportsPanelAsync(bool stopRealtime = false);

        void CloseReportsPanel();

        Task ShowStoryEditPanelAsync(ReportHistoryItemInfo report = null);

        void CloseStoryEditPanel();
    }
}
