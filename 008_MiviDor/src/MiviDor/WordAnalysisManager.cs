/*
 * Connects one Word document window to the add-in's analysis features. It builds a task pane whose
 * view model drives highlighting, realtime checking and the sidebar. Ribbon actions go either to
 * standalone report windows (summary, critique, word cloud) or to a full analysis run shown in
 * that pane. The constructor creates the pane and subscribes to feature-toggle and settings
 * notifications, and Dispose removes those subscriptions, stops realtime, clears and removes the
 * pane and closes the report windows. State shared across members is the task pane, its model and
 * the report-window fields, which each window's Closed handler resets to null so the next request
 * builds a new window. Word selection events come in through CheckSelectionChange and
 * NotifySelectionChange, which move the sidebar cursor and feed the rephrase and continue
 * managers.
 */
using GalaSoft.MvvmLight.Messaging;
using log4net.Core;
using ManagedOffice;
using Microsoft.Office.Tools;
using BrideDor;
using BrideDor.ApplicationShared;
using BrideDor.Dialogs;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.Rephrase;
using BrideDor.Resources;
using BrideDor.Spark;
using BrideDor.StoryEdit;
using BrideDor.ViewModels;
using BrideDor.ViewModels.SummaryReport;
using BrideDor.ViewModels.WordCloud;
using BrideDor.ViewModels.WordCloud.SettingsWordCloud;
using BrideDor.Views.Controls;
using BrideDor.Views.Onboarding;
using BrideDor.Views.PwaReports.Summary;
using BrideDor.Views.WordCloud;
using CalnoVex;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.WordHighlights;
using PRITENOTextObjectModel;
using EvleLio.Common;
using EvleLio.Settings;
using TelroRia.SDK.Api;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using EnumMainRibbonActions = EvleLio.Common.MainRibbonMnu.EnumMainRibbonActions;

namespace MiviDor
{
    /// <summary>
    /// Besides its analysis work, it acts as an IDocumentProvider: GetDocumentAsync hands text,
    /// style, document type, language and metadata to callers. It also acts as ITaskPaneSettings,
    /// mapping the pane width to the TaskPaneWordWidth setting.
    /// </summary>
    internal class WordAnalysisManager : OfficeAnalysisManager, IDisposable, ITaskPaneSettings, IDocumentProvider
    {
        private readonly DocumentWindow _docWin;
        private readonly TaskPaneManager _taskPaneManager;
        /// <summary>
        /// Open summary report window, or null once it has closed; Summary2nWin_Closed clears it.
        /// </summary>
        private WinSummaryReport _summary2nWin;
        /// <summary>
        /// Open critique report window, or null; a lambda attached in DoCritique clears it on
        /// close.
        /// </summary>
        private WinSummaryReport _critiqueWin;
        /// <summary>
        /// Created lazily by EnsureTaskPane; most members read it without a null check and so
        /// expect that call to have succeeded first.
        /// </summary>
        private OurCustomTaskPane _taskPane;
        private RephraseManager _rephraseManager;
        /// <summary>
        /// Exists only after the overlay's highlight window has been created while the continue
        /// feature is enabled; it is disposed and nulled when the feature is turned off.
        /// </summary>
        private SparkContinueManager _sparkContinueManager;
        private ReportHistoryItemLoader _historyItemLoader;
        /// <summary>
        /// Queued dispatcher call that asks the user about auto-starting realtime. StopRealtime
        /// aborts it through this field, and the field is cleared once the call aborts or
        /// completes.
        /// </summary>
        private DispatcherOperation _pendingShowEnableRealTimeCheckingDialog;
        /// <summary>
        /// The single word cloud window; WinWordCloud_Closed clears it so the next request creates
        /// a new one.
        /// </summary>
        private WinWordCloud _winWordCloud;

        public WordAnalysisManager(DocumentWindow docWin, TaskPaneManager taskPaneManager)
        {
            // Both arguments are required, and _doc and _window are taken from the document window
            // here because every text and selection read below goes through them.
            _docWin = docWin ?? throw new ArgumentNullException(nameof(docWin));
            _taskPaneManager = taskPaneManager ?? throw new ArgumentNullException(nameof(taskPaneManager));
            _doc = _docWin.Document;
            _window = _docWin.Window;

            // A failure to build the pane is logged rather than thrown, so the manager still
            // exists; _taskPane then stays null and the next EnsureTaskPane call tries again.
            try
            {
                EnsureTaskPane();
            }
            catch (Exception e)
            {
                GlobalExceptionHandler.LogError(e);
            }

            // Feature-toggle messages and the SparksOn setting both end in
            // OnSparkContinueIsEnabledChanged; Dispose removes both subscriptions.
            Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);

            // Listen to new rephrase settings
            PwaSettings.Instance.PropertyChanged += OnSettingsChanged;
        }

        public event EventHandler Disposed;

        public void Dispose()
        {
            // IsDisposed is set in the finally block below, so only the first call tears down and
            // raises Disposed.
            if (IsDisposed)
                return;

            try
            {
                PwaSettings.Instance.PropertyChanged -= OnSettingsChanged;

                Messenger.Default.Unregister(this);

                _rephraseManager?.Dispose();
                _sparkContinueManager?.Dispose();
                _historyItemLoader?.Dispose();

                // Matches the subscription made in CreateTaskPane.
                _taskPaneManager.TaskPaneVisibilityChanged -= OnTaskPaneVisibilityChanged;

                // Realtime and selection tracking are stopped before the model's highlights are
                // cleared and the pane is handed back to the pane manager for removal.
                if (_taskPane != null)
                {
                    StopRealtime();
                    _taskPane.Model.SelectionChangeTracking = false;
                    _taskPane.Model.ClearAll();
                    _taskPaneManager.RemoveTaskPane(_taskPane);
                }

                _summary2nWin?.Close();
                _critiqueWin?.Close();
            }
            finally
            {
                // Set and raised in finally so the manager counts as disposed and listeners are
                // told even if a teardown step throws.
                IsDisposed = true;
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsRealtimeOn => _taskPane?.Model?.RealtimeEnabled == true;
        /// <summary>
        /// Feedback history counts as open only when the model says so and the pane itself is
        /// visible.
        /// </summary>
        public bool IsFeedbackHistoryOpen => _taskPane?.Model?.IsFeedbackHistoryOpen == true && _taskPane?.Pane?.Visible == true;
        /// <summary>
        /// True when any of the summary, critique or history-item report windows is showing.
        /// </summary>
        public bool HasOpenReportWindow => _summary2nWin?.IsVisible == true 
                                        || _critiqueWin?.IsVisible == true
                                        || _historyItemLoader?.IsReportWindowOpen == true;

        public bool IsDisposed { get; private set; }

        internal WordAddIn AddIn => WordAddIn.Current;
        public IOverlaidWindow OverlaidWindow => _taskPane?.Window;

        public override AnalysisViewModel VM => _taskPane?.Model;

        /// <summary>
        /// Each call registers EnsureSparkContinueManager to run once the overlay's highlight
        /// window exists. Repeat registrations create nothing extra, because that method builds the
        /// manager only while its field is null.
        /// </summary>
        private void EnsureTaskPane()
        {
            if (_taskPane == null)
                _taskPane = CreateTaskPane();

            if (SparkContinueManagerBase.IsFeatureEnabled)
                _taskPane.Overlay.RunOnHighlightWindowCreated(EnsureSparkContinueManager);
        }

        /// <summary>
        /// The native window wraps _window, the model is built over that window, and the pane
        /// manager then combines the Office pane, the model and the window. The rephrase manager
        /// comes last because it needs the resulting overlay.
        /// </summary>
        private OurCustomTaskPane CreateTaskPane()
        {
            var customTaskPane = _taskPaneManager.CreateTaskPane(_window);
            var window = CreateNativeWindow();
            var vm = CreateAnalysisViewModel(window);
            var taskPane = _taskPaneManager.AddTaskPane(customTaskPane, vm, window);

            _rephraseManager = new RephraseManager(ManagedApplication.Current, vm, taskPane.Overlay);

            _taskPaneManager.TaskPaneVisibilityChanged += OnTaskPaneVisibilityChanged;

            return taskPane;
        }

        private AnalysisViewModel CreateAnalysisViewModel(IOverlaidWindow window)
        {
            // The redraw callback reads _taskPane only when it is invoked, which matters because
            // _taskPane is assigned only after CreateTaskPane returns.
            var vm = new AnalysisViewModel(PwaSettings.Instance, AddIn.PwaService, 
                () => _taskPane.Overlay?.ForceRedrawDebounced(),
                window, true, false, _doc.FullName, "Microsoft Word");

            // When the user selects a new document type make sure to save it but note that we get notified when first loaded too.
            vm.DocumentTypeDataChanged += (s, a) => vm.SaveDocumentTypeData((PWATextObjectModel.IDocument)_doc);

            // A report request from the realtime pane goes through DoAction with the default
            // action value. The requested report names are passed as the tag and the Realtime
            // location as the source.
            vm.RequestViewReport += (s, e) => DoAction(default(EnumMainRibbonActions), e.ReportNames, 
                ProductMetricsLocation.Realtime);

            vm.RequestClearAllHighlights += (a, b) => ClearAllHighlights();
            vm.RequestStartRealtime += (a, b) => StartRealtime();
            vm.RequestRefreshReport += base.OnRequestRefreshReport;
            vm.OpenReportHistoryItemRequested += OnOpenReportHistoryItemRequested;
            vm.RunCritiqueRequested += OnRunCritiqueRequested;

            // Runs after every handler above is attached, so events raised while loading reach
            // them.
            vm.LoadDocumentTypeData((PWATextObjectModel.IDocument)_doc);

            return vm;
        }

        public int GetTaskPaneWidth(UserSettings userSettings)
        {
            // Reads the Word-specific width stored in the given settings; SetTaskPaneWidth writes
            // the same field.
            return userSettings.TaskPaneWordWidth;
        }

        public void SetTaskPaneWidth(UserSettings userSettings, int value)
        {
            userSettings.TaskPaneWordWidth = value;
        }

        /// <summary>
        /// The pane manager raises this for every pane, so events for other models are ignored.
        /// Hiding the pane pauses realtime (if on) and selection tracking. Showing it resumes
        /// paused realtime and restarts the sidebar. Overlay tags follow the pane's visibility.
        /// </summary>
        private void OnTaskPaneVisibilityChanged(object sender, TaskPaneVisibilityChangedEventArgs e)
        {
            if (e.Model != VM)
                return;

            if (!e.IsVisible)
            {
                if (e.Model.RealtimeEnabled)
                {
                    PauseRealtime();
                }

                // Realtime not active but the sidebar still is
                PauseSidebar();
            }
            else
            {
                // A paused session is resumed by StartRealtime rather than started from scratch.
                if (e.Model.RealtimePaused == true)
                {
                    StartRealtime();
                }

                StartSidebar();   // Update side panel data and selection tracking
            }

            if (_taskPane.Overlay != null)
                _taskPane.Overlay.ShowTags = e.IsVisible;
        }

        /// <summary>
        /// Ensures the pane exists and the user is logged in, then records a run metric for every
        /// action except the word cloud. Summary, critique and word cloud open their own windows,
        /// and any other action runs a pane analysis. It returns false only when login is
        /// cancelled, and true even if the analysis later fails.
        /// </summary>
        public override bool DoAction(EnumMainRibbonActions action, string tag, ProductMetricsLocation location)
        {
            EnsureTaskPane();

            if (!AddIn.AuthenticateUser())
                return false; // Login cancelled by user
            
            if (action != EnumMainRibbonActions.WordCloud)
                AppInsights.TrackRunReport(location, tag, _doc.GetWordCount());

            bool isHandled = false;
            switch (action)
            {
                case EnumMainRibbonActions.Summary2n:
                    RunSummaryReport();
                    isHandled = true;
                    break;
                case EnumMainRibbonActions.Critique:
                    RunCritiqueReport();
                    isHandled = true;
                    break;
                case EnumMainRibbonActions.WordCloud:
                    RunWordCloud();
                    isHandled = true;
                    break;
            }

            if (!isHandled)
            {
                var window = _taskPane.Window;
                var vm = _taskPane.Model;

                // Cancelling the previous token source stops an analysis still in progress before
                // a new one starts; cancelling the new state clears all highlights.
                vm.CurrentRegenState?.Cts.Cancel(false);
                vm.CurrentRegenState = new RegenState { Cts = new CancellationTokenSource() };
                vm.CurrentRegenState.EvCancelled += (a, b) =>
                {
                    ClearAllHighlights();
                };

                // The spinner is parented to the pane's window, and its value callback is ignored.
                var progress = new SpinnerProgress(window.GetHwnd(), v => { });

                bool initiatedFromRealtime = location == ProductMetricsLocation.Realtime;
                // The spinner gets the same token source as the model, so cancelling through it
                // reaches Analyze. The realtime flag tells Analyze where the run was started.
                progress.Execute(async () => await DoActionCommon(tag, progress, initiatedFromRealtime), vm.CurrentRegenState.Cts);
                // Tracking is also switched on in DoActionCommon after a successful analysis.
                vm.SelectionChangeTracking = true;
            }
            
            return true;
        }

        private void NoTextCancelMsg()
        {
            // Modal notice used when the document holds no text beyond whitespace.
            var message = AppStrings.DocumentEmptyMessage;
            var title = AppStrings.EmptyDocument;
            var emptyDoc = new ContentDialog() { Title = title, Content = message, PrimaryButtonText = "OK" };
            emptyDoc.ShowDialog();
        }

        private void RunSummaryReport()
        {
            EnsureTaskPane();
            string fullText;
            // A check-only read, used just to test for emptiness; DoSummary2n reads the text again
            // in full. A null map counts as empty.
            using (var allText = GetAllText(isCheckOnly: true))
            {
                fullText = allText?.Text ?? string.Empty;
            }

            if (string.IsNullOrEmpty(fullText.Trim()))
            {
                NoTextCancelMsg();
                return;
            }

            DoSummary2n();
        }

        /// <summary>
        /// Async void, so every error is caught and logged in the outer block. Reads the text with
        /// optional progress and cancellation, then builds the request from the model's writing
        /// style and document type and the detected language. It opens or reuses the summary
        /// window, posts the request and loads the returned text. RunSummaryReport passes no
        /// progress, so the status update is skipped then.
        /// </summary>
        private async void DoSummary2n(MelmeFen.ViewModels.Interfaces.IProgress progress = null, CancellationToken ct = default(CancellationToken))
        {
            try
            {
                progress?.UpdateStatus(AppStrings.AnalysisViewModel_Analyze_Loading_Text, 0, 0);
                using (var allText = GetAllText(isCheckOnly: false, progress: progress, ct: ct))
                {
                    var fullText = allText?.Text;
                    var client = PwaApiFactory.SummaryApi();

                    // Fixed analysis settings, passed unchanged in every summary request.
                    var analysisSettings = new AnalysisSettings(11,18,30,25,40,3,15.0,4.0,2.0,30.0,0.0,0.6,6.0);

                    // English is used when no text map was returned.
                    var language = allText?.PredominantLanguage ?? ApiLanguageEnum.En;

                    var vm = _taskPane.Model;

                    var request2 = new SummaryAnalysisRequest(
                        fullText, 
                        new List<TextFormatting>(),
                        analysisSettings, 
                        null, 
                        null, 
                        null, 
                        true,
                        null, 
                        (SummaryAnalysisRequest.StyleEnum)vm?.WritingStyle, 
                        vm?.DocumentType?.Id, 
                        (SummaryAnalysisRequest.LanguageEnum)language,
                        null
                        );

                    SummaryReportViewModel reportVm = null;
                    // If Close raises Closed, Summary2nWin_Closed nulls the field and a fresh
                    // window is built below. If the field is still set, the existing window is
                    // reused, and a busy one ends the call.
                    if (_summary2nWin != null)
                    {
                        _summary2nWin.Close();
                    }

                    if (_summary2nWin == null)
                    {
                        _summary2nWin = new WinSummaryReport(SummaryReportKind.Friendly, _taskPane.Window.GetHwnd());
                        _summary2nWin.Closed += Summary2nWin_Closed;
                        _summary2nWin.Show();
                        reportVm = _summary2nWin.VM;
                    }
                    else
                    {
                        reportVm = _summary2nWin.VM;
                        if (reportVm.IsBusy)
                            return;
                    }

                    // Cancelling the report closes its window. Once Closed has cleared the field,
                    // the check after the await discards the response.
                    reportVm.SetBusy();
                    reportVm.CurrentRegenState.EvCancelled += (a, b) =>
                    {
                        _summary2nWin?.Close();
                    };

                    try
                    {
                        var response2 = await client.PostAsync(request2).WithUIContext();

                        // The response is dropped if the user cancelled or closed the window while
                        // the request was pending.
                        if (reportVm.CurrentRegenState.IsCancelled || _summary2nWin == null)
                            return;

                        TaskRunner.Instance.BeginInvoke(() => reportVm.LoadReportData(response2.Text), true);
                    }
                    catch (ApiException ex)
                    {
                        _summary2nWin?.Close();
                        _summary2nWin = null;

                        if (ex.ErrorCode == 401)
                            TaskRunner.Instance.BeginInvoke(() => AddIn.OnLoginRequested(null), false);
                    }
                    finally
                    {
                        // Runs on every exit from the request, including the early return after a
                        // cancel, so the window is never left busy.
                        reportVm.IsBusy = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
            }
        }

        /// <summary>
        /// With the DevFeaturesWip toggle on, empty text opens the launcher in NoContent mode. Text
        /// too long for a critique lets the user choose a standard critique or a manuscript
        /// analysis, and any other launcher result does nothing. Without the toggle, the critique
        /// always runs.
        /// </summary>
        private void RunCritiqueReport()
        {
            EnsureTaskPane();
            string fullText;
            using (var allText = GetAllText(isCheckOnly: true))
            {
                fullText = allText?.Text;
            }

            if (FeatureToggleManager.Instance.IsFeatureEnabled("DevFeaturesWip"))
            {
                if (AutomationCommon.StringEx.IsNullOrWhiteSpaceEx(fullText))
                {
                    new CritiqueLauncherDialog(CritiqueLauncherMode.NoContent).ShowDialog();
                    return;
                }

                if (StoryEditHelper.IsTooLongForCritique(fullText))
                {
                    var launcherDialog = new CritiqueLauncherDialog(CritiqueLauncherMode.ContentTooLong);
                    launcherDialog.ShowDialog();

                    switch (launcherDialog.Result)
                    {
                        case CritiqueLauncherResult.StandardCritique:
                            DoCritique();
                            break;

                        case CritiqueLauncherResult.ManuscriptAnalysis:
                            RunManuscriptAnalysis();
                            break;
                    }
                }
                else
                    DoCritique();
            }
            else
                DoCritique();
        }

        /// <summary>
        /// Follows the same path as DoSummary2n, but it always replaces the critique window, sends
        /// document metadata and loads the Html field of the response. Errors are logged here and
        /// do not reach the callers.
        /// </summary>
        private async Task DoCritique()
        {
            try
            {
                using (var allText = GetAllText(isCheckOnly: false))
                {
                    var fullText = allText?.Text;

                    var language = allText?.PredominantLanguage ?? ApiLanguageEnum.En;
                    var vm = _taskPane.Model;
                    var client = PwaApiFactory.CritiqueApi();

                    var request = new CritiqueAnalysisRequest(
                                              fullText,
                                              null,
                                              true,
                                              (CritiqueAnalysisRequest.StyleEnum)vm?.WritingStyle,
                                              vm?.DocumentType?.Id,
                                              (CritiqueAnalysisRequest.LanguageEnum)language,
                                              null,
                                              GetDocumentMetadata()
                                              );

                    // Unlike the summary, an existing critique window is never reused; it is
                    // closed first and a new one takes its place.
                    _critiqueWin?.Close(); // close any in progress critique window
                    _critiqueWin = new WinSummaryReport(SummaryReportKind.BetaReader, _taskPane.Window.GetHwnd());
                    _critiqueWin.Closed += (a, b) => _critiqueWin = null;
                    _critiqueWin.Show();

                    var reportVm = _critiqueWin.VM;
                    reportVm.SetBusy();
                    reportVm.CurrentRegenState.EvCancelled += (a, b) =>
                    {
                        _critiqueWin?.Close();
                    };

                    // Run the report
                    try
                    {
                        var response = await client.PostAsync(request).WithUIContext();

                        // A cancelled state or a closed window makes the pending response be
                        // ignored.
                        if (reportVm.CurrentRegenState.IsCancelled || _critiqueWin == null)
                            return;

                        TaskRunner.Instance.BeginInvoke(() => reportVm.LoadReportData(response.Html), true);
                    }
                    catch (ApiException ex)
                    {
                        // An API failure closes and forgets the window; a 401 queues a login
                        // prompt on the task runner.
                        _critiqueWin?.Close();
                        _critiqueWin = null;

                        if (ex.ErrorCode == 401)
                            TaskRunner.Instance.BeginInvoke(() => AddIn.OnLoginRequested(null), false);
                    }
                    finally
                    {
                        reportVm.IsBusy = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
            }
        }

        public void RunManuscriptAnalysis()
        {
            // The intro popup is modal and receives this manager; its request to open feedback
            // history goes to OpenReportsArchive.
            var viewModel = new ManuscriptAnalysisIntroViewModel(this, true);
            var dialog = new StoryEditIntroPopup(viewModel);
            dialog.OpenFeedbackHistoryRequested += (a, b) => OpenReportsArchive();

            dialog.ShowDialog();
        }

        protected ManagedWindow GetWindowFromDoc(ManagedDocument activeDoc)
        {
            return activeDoc?.ActiveWindow;
        }

        private ManagedSelection GetSelectionReleasable()
        {
            // Callers dispose the returned selection through using.
            return _window.Selection;
        }

        /// <summary>
        /// Runs a full pane analysis. It stops when the selection sits outside the main text story,
        /// such as in a header or footnote. Otherwise it stops realtime, works out the selection
        /// mode, and in whole-document mode checks for an empty document. It then hides the pane,
        /// creates the overlay and analyzes. On success it shows the pane again, and on a login
        /// result it asks the user to log in.
        /// </summary>
        private async Task DoActionCommon(string tag, IProgress progress, bool initiatedFromRealtime)
        {
            try
            {
                using (var sel = GetSelectionReleasable())
                {
                    if (sel != null && sel.StoryType != Microsoft.Office.Interop.Word.WdStoryType.wdMainTextStory)
                        return;
                }

                using (var doc = _doc)
                {
                    var vm = _taskPane.Model;
                    StopRealtime();
                    var selMode = WordUtils.GetSelectionMode(doc);
                    var overlay = _taskPane.Overlay;
                    using (var sel = GetSelectionWrapper(_window, progress, selMode, vm.CurrentRegenState.Cts.Token))
                    {
                        if (selMode == SelectionMode.All)
                        {
                            bool isLargeText = false;
                            bool isEmpty = false;
                            // More than 100 paragraphs skips the full text read and with it the
                            // emptiness test. For example, a 150-paragraph document sets
                            // isLargeText to true, no text is read, and isEmpty stays false.
                            using (var paragraphs = doc.Paragraphs)
                                isLargeText = paragraphs.Count > 100;

                            if (!isLargeText)
                            {
                                using (var wholeRange = GetAllText(isCheckOnly: true))
                                {
                                    var fullText = wholeRange?.Text ?? string.Empty;
                                    isLargeText = fullText.Length > PwaSettings.AnalysisTextLengthThreshold;
                                    isEmpty = string.IsNullOrEmpty(fullText.Trim());
                                }
                            }

                            if (isEmpty)
                            {
                                NoTextCancelMsg();
                                return;
                            }
                        }

                        using (var activeWin = GetWindowFromDoc(doc))
                        {
                            // Focus goes back to the document window before the pane is hidden and
                            // the analysis starts.
                            activeWin?.SetFocus();
                        }

                        vm = _taskPane.Model;
                        if (vm != null)
                        {
                            // The archive is closed and the pane hidden for the run; the pane is
                            // shown again only on success.
                            CloseReportsArchive();
                            var pane = _taskPane.Pane;
                            if (pane != null)
                                _taskPaneManager.HideTaskPane(_taskPane.Pane);

                            CreateHighlightOverlay();

                            // The tag is split on commas into report names, so "a,b" becomes
                            // ["a","b"]; a null tag would throw here and be logged by the catch
                            // below.
                            var result = await (vm.Analyze(progress, sel, vm.CurrentRegenState.Cts.Token, tag.Split(',').ToList(),
                                initiatedFromRealtime, true).WithUIContext());

                            if (result == BrideDor.ViewModels.AnalysisResult.Success)
                            {
                                if (vm != null)
                                    vm.SelectionChangeTracking = true;

                                // Shows the pane reference captured before it was hidden, as an
                                // initial open.
                                _taskPaneManager.ShowTaskPane(pane, vm, initialOpen: true);

                                // In the event the user has scrolled while the task pane wasn't visible, we need to redraw
                                overlay?.ForceRedrawAndShow();
                            }
                            else if (result == BrideDor.ViewModels.AnalysisResult.PleaseLogin)
                            {
                                AddIn.OnLoginRequested(null);
                            }

                            pane = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GlobalExceptionHandler.LogError(e);
            }
        }

        protected void CreateHighlightOverlay()
        {
            using (var doc = _doc)
            {
                // Builds the highlight overlay window that the analysis draws into.
                _taskPane.Overlay.Create();
            }
        }

        /// <summary>
        /// Does nothing before the pane exists. Otherwise it clears the model, stops realtime,
        /// turns off selection tracking, closes feedback history and hides the pane. It is used by
        /// cancelled analyses and by OpenReportsArchive.
        /// </summary>
        public void ClearAllHighlights()
        {
            if (_taskPane == null)
                return;

            VM.ClearAll();
            StopRealtime();
            VM.SelectionChangeTracking = false;
            VM.CloseFeedbackHistory();
            _taskPaneManager.HideTaskPane(_taskPane.Pane);
        }

        private void Summary2nWin_Closed(object sender, EventArgs e)
        {
            _summary2nWin = null;
        }

        /// <summary>
        /// Builds a Word selection wrapper in the current selection mode and returns its text map,
        /// which callers dispose; it returns null when there is no document. Callers pass
        /// isCheckOnly true for emptiness and length tests and false before sending text to a
        /// service. A null progress is replaced with DummyProgress.
        /// </summary>
        protected ITextPositionMap GetAllText(bool isCheckOnly, IProgress progress = null, CancellationToken ct = default(CancellationToken))
        {
            using (var doc = _doc)
            {
                if (doc != null)
                {
                    var selMode = WordUtils.GetSelectionMode(doc);
                    using (var sel = new WordSelectionWrapper(_window, LanguageFilter.All, ct, progress, selMode))
                    {
                        return sel.GetText(progress ?? new DummyProgress(), ct, isCheckOnly);
                    }
                }
            }

            return null;
        }

        #region AnalysisManager

        public event EventHandler RealtimeStopped;
        public event EventHandler RealtimeStarted;

        /// <summary>
        /// Acts only while realtime is enabled and raises RealtimeStopped with null arguments;
        /// unlike StopRealtime, it leaves the pane alone.
        /// </summary>
        private void PauseRealtime()
        {
            var vm = this.VM;
            if (vm == null)
                return;

            if (!vm.RealtimeEnabled)
                return;

            vm.PauseRealtimeChecking();
            RealtimeStopped?.Invoke(this, null);
        }

        /// <summary>
        /// Stops sidebar selection tracking while the pane is hidden.
        /// </summary>
        private void PauseSidebar()
        {
            var vm = this.VM;
            if (vm == null)
                return;

            vm.SelectionChangeTracking = false;
        }

        /// <summary>
        /// Resumes tracking only when realtime is off and an earlier analysis left tags; a pane
        /// shown with no results keeps tracking off.
        /// </summary>
        public void StartSidebar()
        {
            var vm = this.VM;
            if (vm == null)
                return;

            if (!vm.RealtimeEnabled && vm.SdkTags != null && vm.SdkTags.Any())
            {
                vm.SelectionChangeTracking = true;
                _taskPane.Overlay?.ForceRedrawAndShow();
            }
        }

        /// <summary>
        /// Acts when realtime is enabled or paused. It aborts any queued auto-start question, stops
        /// tracking and checking, hides the pane and raises RealtimeStopped.
        /// </summary>
        public void StopRealtime()
        {
            if (_taskPane == null)
                return;

            var vm = _taskPane.Model;
            if (vm.RealtimeEnabled || vm.RealtimePaused)
            {
                _pendingShowEnableRealTimeCheckingDialog?.Abort();

                vm.SelectionChangeTracking = false;
                vm.StopRealtimeChecking();
                _taskPaneManager.HideTaskPane(_taskPane.Pane);
                RealtimeStopped?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Returns true at once if realtime is already on, and false when login is cancelled or the
        /// start fails. A paused session is resumed; otherwise the document is wrapped and checking
        /// is started, blocking on its task. On success it shows the pane if hidden, redraws,
        /// enables tracking and raises RealtimeStarted.
        /// </summary>
        public bool StartRealtime()
        {
            if (_taskPane?.Model.RealtimeEnabled == true)
                return true;

            if (!AddIn.AuthenticateUser())
                return false; // Login cancelled by user

            CloseReportsArchive();
            EnsureTaskPane();

            var overlay = _taskPane.Overlay;
            overlay?.UnHide(); // In case the highlight was closed by the user.

            bool success = false;
            if (VM.RealtimePaused)
            {
                VM.ResumeRealtimeChecking();
                success = true;
            }
            else
            {
                // The wrapper is handed to the model on success and disposed here when the start
                // fails.
                var doc = new WordDocumentWrapper(_doc, _taskPane.Window as BaseNativeWindow, false);
                // GetAwaiter().GetResult() waits synchronously on the calling thread for the start
                // to finish.
                success = VM.StartRealtimeChecking(doc).GetAwaiter().GetResult();
                if (!success)
                    doc.Dispose();
            }

            if (!success)
                return false;

            if (!_taskPane.Pane.Visible)
                _taskPaneManager.ShowTaskPane(_taskPane.Pane, VM, initialOpen: false);

            overlay?.ForceRedrawAndShow();

            VM.SelectionChangeTracking = true;

            // A null setting means the user has never answered whether realtime should auto-start,
            // so the question is queued at Background priority after the pane is shown.
            if (PwaSettings.Instance.AutoStartRealtimeWord == null)
            {
                _pendingShowEnableRealTimeCheckingDialog = TaskRunner.Instance.Dispatcher.BeginInvoke(
                    (Action)ShowEnableRealTimeCheckingDialog, DispatcherPriority.Background);
                
                _pendingShowEnableRealTimeCheckingDialog.Aborted += OnAbortedOrCompleted;
                _pendingShowEnableRealTimeCheckingDialog.Completed += OnAbortedOrCompleted;
            }

            RealtimeStarted?.Invoke(this, null);

            return true;

            // Clearing the field when the operation ends keeps StopRealtime from aborting an
            // operation that is already done.
            void OnAbortedOrCompleted(object sender, EventArgs v) => _pendingShowEnableRealTimeCheckingDialog = null;
        }

        #endregion

        public void DocumentAfterSave()
        {
            // Persists the document type data once the document has been saved.
            SaveDocumentTypeData();
        }

        private void SaveDocumentTypeData()
        {
            _taskPane?.Model?.SaveDocumentTypeData((PWATextObjectModel.IDocument)_doc);
        }

        /// <summary>
        /// Reads the text only to measure it, and asks for confirmation above the length threshold.
        /// Only one word cloud window exists; it is reused if open and left alone while it is busy.
        /// The window gets a text delegate and is regenerated immediately.
        /// </summary>
        public void RunWordCloud()
        {
            string fullText;
            ApiLanguageEnum language;
            using (var allText = GetAllText(isCheckOnly: true))
            {
                fullText = allText?.Text;
                language = allText?.PredominantLanguage ?? ApiLanguageEnum.En;
            }

            // For example, text one character longer than AnalysisTextLengthThreshold triggers the
            // Yes/No dialog, and anything but Yes ends the call.
            var isLargeText = fullText.Length > PwaSettings.AnalysisTextLengthThreshold;
            if (isLargeText)
            {
                var dlg = new ContentDialog { Title = AppStrings.Continue_with_large_text, Content = AppStrings.You_have_chosen_to_analyze_a_large_amount_of_text, PrimaryButtonText = "Yes", SecondaryButtonText = "No" };
                if (dlg.ShowDialog() != true)
                    return;
            }

            WordCloudSettingsViewModel vm = null;

            // Currently we only allow for 1 wordcloud window to be open at any one time. Enforcing a singleton.
            if (_winWordCloud == null)
            {
                _winWordCloud = new WinWordCloud();
                // Size limits are applied only when the window is created, so a reused window
                // keeps whatever size the user gave it.
                _winWordCloud.Width = 800;
                _winWordCloud.Height = 600;
                _winWordCloud.MinWidth = 300;
                _winWordCloud.MinHeight = 300;
                vm = new WordCloudSettingsViewModel();
                _winWordCloud.Closed += WinWordCloud_Closed;
            }
            else
            {
                vm = _winWordCloud.DataContext as WordCloudSettingsViewModel;
                if (vm.IsBusy)
                    return;
            }

            vm.Language = language;
            // The delegate reads the current selection each time it runs, so later regenerations
            // see edits made after this call.
            vm.GetDocText = () =>
            {
                var selMode = WordUtils.GetSelectionMode(_doc);
                using (var sel = GetSelectionWrapper(_window, null, selMode, default(CancellationToken)))
                using (var range = sel.GetText(null, CancellationToken.None, false))
                    return range.Text;
            };

            _winWordCloud.DataContext = vm;
            _winWordCloud.Show();
            _winWordCloud.Focus();
            // Starts the first generation right away with the language and text source set above.
            vm.CmdRegenerate.Execute(null);
        }

        private void WinWordCloud_Closed(object sender, EventArgs e)
        {
            _winWordCloud = null;
        }

        private IOverlaidWindow CreateNativeWindow()
        {
            return new WordNativeWindow(_window);
        }

        private ISelectionWrapper GetSelectionWrapper(ManagedWindow window, MelmeFen.ViewModels.Interfaces.IProgress progress, SelectionMode selMode, CancellationToken ct)
        {
            return new WordSelectionWrapper(window, LanguageFilter.All, ct, progress, selMode);
        }

        /// <summary>
        /// Redraws only while selection tracking is on, so a paused or hidden sidebar is not
        /// redrawn.
        /// </summary>
        public void ForceRedrawDebounced()
        {
            var vm = this.VM;
            if (vm == null)
                return;

            if (vm.SelectionChangeTracking)
                _taskPane.Overlay?.ForceRedrawDebounced();
        }

        public void ToggleRealtime()
        {
            EnsureTaskPane();
            using (var doc = _doc)
            {
                if (doc != null)
                {
                    var vmCopy = _taskPane.Model;
                    var realtimeEnabled = vmCopy.RealtimeEnabled;
                    // The metric records the state being switched to: "Real-Time Off" when
                    // realtime is currently on.
                    AppInsights.TrackEvent(ProductMetricsType.RealtimeOption, realtimeEnabled ? "Real-Time Off" : "Real-Time On", ProductMetricsLocation.Sidebar);

                    if (realtimeEnabled)
                        StopRealtime();
                    else
                        StartRealtime();
                }
            }
        }

        /// <summary>
        /// If the pane is visible and already showing the archive, it undocks any report and asks
        /// the history to refresh. Otherwise it clears highlights (which also stops realtime and
        /// hides the pane), then opens the history and shows the pane again.
        /// </summary>
        public void OpenReportsArchive()
        {
            var isOpen = _taskPane?.Pane?.Visible == true;
            if (isOpen && VM?.ShowReportsArchive == true)
            {
                VM.DockedReport = null;
                Messenger.Default.Send(new RefreshFeedbackHistoryMessage());
            }
            else
            {
                // Ref #4208 :: Task 6473, hide highlights whenever feedback history panel is opened
                ClearAllHighlights();

                EnsureTaskPane();
                VM.OpenFeedbackHistory();
                _taskPaneManager.ShowTaskPane(_taskPane.Pane, VM, initialOpen: true);
            }
        }

        public void CloseReportsArchive()
        {
            // Hides the pane when one exists, then closes feedback history on the model.
            if (_taskPane != null)
                _taskPaneManager.HideTaskPane(_taskPane.Pane);
            VM.CloseFeedbackHistory();
        }

        /// <summary>
        /// Handles tracking selection changes for the Summary
        /// </summary>
        public void CheckSelectionChange(ManagedSelection sel)
        {
            var vm = _taskPane?.Model;
            if (vm == null || !vm.SelectionChangeTracking)
                return;

            int start = sel.Start;
            int currParEnd = -1;

            // If the model cannot find the paragraph end, the end of the selection's first
            // paragraph is used; -1 remains when there is none.
            try
            {
                currParEnd = vm.GetCurrentParagraphEnd(_doc);
            }
            catch
            {
                // Older versions of 2013 don't support Paragraphs.Range
                using (var paragraphs = sel.Paragraphs)
                using (var firstParagraph = paragraphs.First)
                {
                    if (firstParagraph != null)
                    {
                        using (var currentParagraphRange = firstParagraph.Range)
                            currParEnd = currentParagraphRange.End;
                    }
                }
            }

            int docEnd;
            // The document end comes from the Content range, so typing anywhere changes it and
            // counts as a change.
            using (var range = _doc.Content)
                docEnd = range.End;

            int selectionStart = vm.SelectionStart;
            int currentParagraphEnd = vm.CurrentParagraphEnd;
            int documentEnd = vm.DocumentEnd;

            if (start != selectionStart || currParEnd != currentParagraphEnd || docEnd != documentEnd)
            {
                vm.SelectionStart = start;
                vm.CurrentParagraphEnd = currParEnd;
                vm.DocumentEnd = docEnd;

                if (selectionStart != -1)
                    HandleSelectionChange(sel);
            }
        }

        /// <summary>
        /// Handles tracking selection changes for the Sidebar
        /// </summary>
        private void HandleSelectionChange(ManagedSelection selection)
        {
            // Non body story
            if (selection.StoryType != Microsoft.Office.Interop.Word.WdStoryType.wdMainTextStory)
                return;

            AnalysisViewModel vm = this.VM;
            if (vm == null)
                return;

            int currPos = selection.End;

            // Avoid redundant calls to cursor - for some reason this code is slow for some documents (average 14ms)
            if (selection.Start == currPos)
            {
                // Optimization to avoid things that shouldn't cause the selcection to change.
                try
                {
                    if (vm.SidebarVM != null)
                    {
                        var range = vm.CurrentTag?.Range?.GetRange();
                        if (range?.End == currPos)
                            return;
                    }
                }
                catch { }

                using (var range = selection.Range)
                    vm.SetCurrentPosition(new WordRange(range, true, ""), false);
            }
        }

        /// <summary>
        /// Handles selection changed events to update rephrase and to rewrite features.
        /// </summary>
        internal void NotifySelectionChange(ManagedSelection sel)
        {
            _rephraseManager?.HandleSelectionChange(sel);
            _sparkContinueManager?.HandleSelectionChange(sel);
        }

        /// <summary>
        /// The null check is repeated because the setting may have been answered between queuing
        /// and running. The answer is stored as true only for a true dialog result and is then
        /// saved, so the question is asked once.
        /// </summary>
        private void ShowEnableRealTimeCheckingDialog()
        {
            var pwaSettings = PwaSettings.Instance;
            if (pwaSettings.AutoStartRealtimeWord == null)
            {
                var view = new EnableRealTimeCheckingView();
                view.OwnerHandle = _taskPane.Window.GetHwnd();

                var view2 = view;
                pwaSettings.AutoStartRealtimeWord = view2.ShowDialog() == true;
                pwaSettings.Save();
            }
        }

        /// <summary>
        /// Runs as a deferred callback, so it checks again for disposal and for the feature being
        /// on. The selection and active-window state are passed as delegates and read at each use.
        /// </summary>
        private void EnsureSparkContinueManager()
        {
            if (IsDisposed || !SparkContinueManagerBase.IsFeatureEnabled)
                return;

            if (_sparkContinueManager == null)
            {
                _sparkContinueManager = new SparkContinueManager(_doc, VM, _taskPane.Overlay.HighlightWindow,
                    () => _window.Selection, () => _window.Active);
            }
        }

        /// <summary>
        /// Turning the feature on schedules creation once the highlight window exists; turning it
        /// off disposes the manager and clears the field so a later enable can create a new one.
        /// </summary>
        private void OnSparkContinueIsEnabledChanged()
        {
            if (SparkContinueManagerBase.IsFeatureEnabled)
            {
                _taskPane?.Overlay?.RunOnHighlightWindowCreated(EnsureSparkContinueManager);
            }
            else if (_sparkContinueManager != null)
            {
                _sparkContinueManager.Dispose();
                _sparkContinueManager = null;
            }
        }

        private void OnFeatureStateChanged(FeatureStateChangedMessage m) 
        {
            // Only the ExtendedRephrasingOnDemand toggle affects the continue manager.
            if (m.FeatureName == "ExtendedRephrasingOnDemand")
                OnSparkContinueIsEnabledChanged();
        }

        private void OnSettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to SparksOn are passed to OnSparkContinueIsEnabledChanged through
            // TaskRunner.
            if (e.PropertyName == nameof(PwaSettings.SparksOn))
                TaskRunner.Instance.BeginInvoke(OnSparkContinueIsEnabledChanged, false);
        }

        private TelroRia.SDK.Model.DocumentMetadataRequest GetDocumentMetadata()
        {
            // Attached to critique requests and document info, with a fixed app name and the file
            // name without folder or extension.
            return new TelroRia.SDK.Model.DocumentMetadataRequest()
            {
                AppName = "Microsoft Word",
                DocumentName = GetDocumentName(_doc),
            };
        }

        private void OnOpenReportHistoryItemRequested(object sender, ReportHistoryItemInfo item)
        {
            // The loader is created once, parented to the pane window, and its events are wired
            // once; later items reuse it.
            if (_historyItemLoader == null)
            {
                _historyItemLoader = new ReportHistoryItemLoader(_taskPane.Window.GetHwnd());
                _historyItemLoader.ReportDocked += OnReportDocked;
                _historyItemLoader.BackRequested += HistoryItemLoader_BackRequested;
            }

            _historyItemLoader.LoadReport(item);
        }

        // Handles the RunCritique event triggered after submitting the story edit intro popup
        private void OnRunCritiqueRequested(object sender, EventArgs e)
        {
            DoAction(EnumMainRibbonActions.Critique, "critique", ProductMetricsLocation.StoryEditIntro);
        }

        private void OnReportDocked(object sender, EventArgs e)
        {
            // Puts the loader's current report into the model as the docked report.
            VM.DockedReport = _historyItemLoader.Report;
        }

        private void HistoryItemLoader_BackRequested(object sender, EventArgs e)
        {
            // Going back from a history item reopens the feedback history list.
            VM.OpenFeedbackHistory();
        }

        private static string GetDocumentName(ManagedDocument doc)
        {
            // For example, a full name of Notes\Draft.docx yields Draft; if the name cannot be
            // parsed as a path, the full name is returned unchanged.
            var fileName = doc.FullName;
            try
            {
                return System.IO.Path.GetFileNameWithoutExtension(fileName);
            }
            catch
            {
                return fileName;
            }
        }

        private DocumentInfo GetDocumentInfo()
        {
            // Reads the full text (not check-only) together with the predominant language,
            // defaulting to English, and adds style, type, metadata and word count.
            using (var allText = GetAllText(false))
            {
                var text = allText?.Text;
                var language = allText?.PredominantLanguage ?? ApiLanguageEnum.En;

                var vm = _taskPane.Model;

                return new DocumentInfo(
                    text,
                    (ApiStyleEnum?)vm?.WritingStyle,
                    vm?.DocumentType?.Id,
                    language,
                    this.GetDocumentMetadata(),
                    _doc.GetWordCount()
                );
            }
        }

        Task<DocumentInfo> IDocumentProvider.GetDocumentAsync()
        {
            // The document is read synchronously on the calling thread and the result is wrapped
            // in a completed task.
            return Task.FromResult(GetDocumentInfo());
        }
    }
}
