using System;
using BrideDor.ViewModels;
using CalnoVex;
using EvleLio.Common.MainRibbonMnu;
using ManagedOffice;

namespace BrideDor.ApplicationShared
{
    /// <summary>
    /// The base of the add-ins' analysis managers (Word's WordAnalysisManager, Outlook's OutlookAnalysisManager): the document
    /// and window they analyse, their view model and the ribbon's actions.
    /// </summary>
    public abstract class OfficeAnalysisManager
    {
        protected ManagedDocument _doc;
        protected ManagedWindow _window;
        protected ManagedApplication _wordApp;

        public abstract AnalysisViewModel VM { get; }

        /// <summary>Runs the ribbon's <paramref name="action"/> (the reports named in <paramref name="tag"/>); false when the user cancelled the sign-in.</summary>
        public abstract bool DoAction(EnumMainRibbonActions action, string tag, ProductMetricsLocation location);

        /// <summary>Runs the report the sidebar shows again (<see cref="AnalysisViewModelBase.Analyze"/> names it in its title).</summary>
        protected void OnRequestRefreshReport(object sender, EventArgs e)
        {
            var reports = VM?.SidebarVM.ReportTitle;
            if (!string.IsNullOrEmpty(reports))
                DoAction(default, reports.Replace(", ", ","), ProductMetricsLocation.ReportSideBar);
        }
    }
}
