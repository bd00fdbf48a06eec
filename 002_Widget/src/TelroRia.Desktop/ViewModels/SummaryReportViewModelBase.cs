/*
 * Base class for the report view models the runner starts. RunReportAsync fetches the editor's
 * document, records a run metric, asks the subclass for the report through GetReportDataAsync and
 * loads the returned HTML. IsBusy blocks overlapping runs, and IsDisposed lets a run that finishes
 * after Dispose drop its result. Failures set HasError, and an API 401 additionally sends a login
 * request over the default messenger.
 */
using System;
using log4net.Core;
using MelmeFen.Realtime.ApiClasses;
using GalaSoft.MvvmLight.Messaging;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;
using BrideDor;
using BrideDor.Messages;
using BrideDor.ViewModels;
using BrideDor.ViewModels.SummaryReport;
using System.Threading.Tasks;
using CalnoVex;
using MelmeFen.Utils;
using ApplicationInsights = CalnoVex.AppInsights;

namespace ZallaFen.ViewModels
{
    public abstract class SummaryReportViewModelBase : SummaryReportViewModel, IDisposable
    {
        private readonly IAttachedEditor _editor;
        private bool _isDisposed;

        protected SummaryReportViewModelBase(SummaryReportKind reportKind, IAttachedEditor editor)
            : base(reportKind)
        {
            _editor = editor ?? throw new ArgumentNullException(nameof(editor));
        }

        public bool IsDisposed
        {
            get => _isDisposed;
            private set => Set(ref _isDisposed, value);
        }

        public async Task RunReportAsync(ProductMetricsLocation location)
        {
            // A second call while a run is in progress returns at once; the finally block clears
            // IsBusy when the first run ends.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var document = await _editor.GetDocumentAsync().WithUIContext();
                // Tracked before the emptiness check, so runs on empty documents are counted too,
                // with their word count.
                ApplicationInsights.TrackRunReport(location, ReportId, document.WordCount);

                if (string.IsNullOrWhiteSpace(document.Text))
                {
                    // Whitespace-only text counts as empty: the flag is set and no request is
                    // made.
                    IsDocumentEmpty = true;
                    return;
                }

                // Checked after each await, because Dispose can be called while the document or
                // the report is being fetched.
                if (IsDisposed)
                {
                    return;
                }

                var analysisVM = _editor.AnalysisVM;
                var data = await GetReportDataAsync(
                    document.Text,
                    analysisVM.WritingStyle,
                    analysisVM.DocumentType?.Id,
                    AppSettings.Instance.WritingLanguage.ApiLanguage,
                    document.Metadata).WithUIContext();

                if (IsDisposed)
                {
                    return;
                }

                // Only the HTML from the subclass's data is loaded.
                LoadReportData(data.Html);
            }
            catch (ApiException ex)
            {
                // HasError is set even after disposal; only the login request is skipped then.
                HasError = true;
                if (!IsDisposed)
                {
                    // If unauthorized
                    if (ex.ErrorCode == 401)
                    {
                        Messenger.Default.Send(new LoginRequestedMessage());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged and shown as an error, without a login request.
                GlobalExceptionHandler.LogError(ex);
                HasError = true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected abstract Task<SummaryReportData> GetReportDataAsync(
            string text,
            SyvaVo.WritingStyleShared style,
            long? documentType,
            ApiLanguageEnum language,
            DocumentMetadataRequest documentMetadata);

        public void Dispose()
        {
            // Only sets the flag; a request already sent keeps running, and its result is dropped
            // by the IsDisposed checks in RunReportAsync.
            IsDisposed = true;
        }
    }

    public class SummaryReportData
    {
        public SummaryReportData(string html)
        {
            Html = html;
        }

        public string Html { get; }
    }
}
