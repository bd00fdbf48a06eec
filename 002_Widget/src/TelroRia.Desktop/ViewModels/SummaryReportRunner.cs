/*
 * Opens summary and critique report windows for the attached editor, keeping at most one tracked
 * window per report kind. RunReport first looks for an open window of that kind. Only when none
 * matches does it build the kind's view model, wrap it in a new WinSummaryReport, start the report
 * and register a Closed handler that drops the window from the list. Either way the window is then
 * shown modally, and Dispose closes every tracked window. SummaryReportViewModel2 builds the
 * summary request and returns the response text as report HTML.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BrideDor.Views.PwaReports.Summary;
using BrideDor.ViewModels.SummaryReport;
using CalnoVex;
using TelroRia.SDK.Api;
using TelroRia.SDK.Api.Async;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;
using BrideDor;
using BrideDor.PritenoService;
using MelmeFen.Utils;
using MelmeFen.Realtime.ApiClasses;
using ApplicationInsights = CalnoVex.AppInsights;

namespace ZallaFen.ViewModels
{
    public class SummaryReportRunner : IDisposable
    {
        private readonly IAttachedEditor _editor;
        private readonly Window _parentWindow;
        /// <summary>
        /// Holds only windows that are still open; entries are removed by each window's Closed
        /// handler.
        /// </summary>
        private readonly List<WinSummaryReport> _summaryWindows = new List<WinSummaryReport>();

        public SummaryReportRunner(IAttachedEditor editor, Window parentWindow)
        {
            _editor = editor ?? throw new ArgumentNullException(nameof(editor));
            _parentWindow = parentWindow ?? throw new ArgumentNullException(nameof(parentWindow));
        }

        /// <summary>
        /// If no report window of the specified kind is open, then this call creates a new
        /// SummaryReport View for it, registers window closing event for it and remembers the
        /// window in the list of opened Windows. The window is then shown as a dialog.
        /// </summary>
        /// <param name="kind">Summary report kind</param>
        /// <param name="location">Location of the user interaction</param>
        public void RunReport(SummaryReportKind kind, ProductMetricsLocation location)
        {
            // Matches on the view model's ReportKind, so a second Critique request brings back the
            // existing critique window instead of starting a new run.
            WinSummaryReport window = _summaryWindows.Find(x => x.VM.ReportKind == kind);

            if (window == null)
            {
                SummaryReportViewModelBase viewModel;

                switch (kind)
                {
                    case SummaryReportKind.Summary:
                        viewModel = new SummaryReportViewModel2(_editor);
                        break;

                    case SummaryReportKind.Critique:
                        viewModel = new CritiqueReportViewModel(_editor);
                        break;

                    default:
                        // Kinds other than Summary and Critique have no view model here and throw.
                        throw new InvalidOperationException();
                }

                window = new WinSummaryReport(viewModel, _parentWindow)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ShowActivated = true,
                };
                window.Closed += (s, e) => // Remove from list of opened windows
                {
                    // Once removed, the next RunReport for this kind builds a fresh window and
                    // runs the report again.
                    _summaryWindows.Remove(window);
                };
                _summaryWindows.Add(window);
                // The returned task is not awaited, so the dialog opens while the report is still
                // loading.
                viewModel.RunReportAsync(location);
            }

            // ShowDialog blocks until the user closes the window.
            window.ShowDialog();
        }

        public void Dispose()
        {
            // Enumerates a copy, because each Close fires the Closed handler, which removes the
            // window from _summaryWindows; changing a list while a foreach walks it throws.
            foreach (var window in _summaryWindows.ToArray())
            {
                window.Close();
            }
        }
    }

    public class SummaryReportViewModel2 : SummaryReportViewModelBase
    {
        public SummaryReportViewModel2(IAttachedEditor editor)
            : base(SummaryReportKind.Summary, editor)
        {
        }

        protected override async System.Threading.Tasks.Task<SummaryReportData> GetReportDataAsync(string text, SyvaVo.WritingStyleShared style, long? documentType, MelmeFen.Realtime.ApiClasses.ApiLanguageEnum language, DocumentMetadataRequest documentMetadata)
        {
            var request = new SummaryAnalysisRequest(
                text,
                null,
                new AnalysisSettings(11, 18, 30, 25, 40, 3, 15, 4, 2, 30, 0, 0.6, 6),
                null,
                null,
                null,
                true,
                null,
                (SummaryAnalysisRequest.StyleEnum)style,
                documentType,
                (SummaryAnalysisRequest.LanguageEnum)language,
                null);
            var result = await PwaApiFactory.SummaryApi().PostAsync(request);

            // The response's Text is passed on as the report HTML.
            return new SummaryReportData(result.Text);
        }
    }
}
