/*
 * Ties one Outlook window to the add-in's analysis features: a task pane with its view model and
 * highlight overlay, real-time checking, ribbon-run reports, and the rephrase and Spark continue
 * helpers. EnsureTaskPane creates the task pane the first time an action needs it, and only then
 * subscribes to pane visibility and the add-in's selection polling; Dispose removes these
 * subscriptions and the ones made in the constructor. Selection changes arrive two ways: Word's
 * WindowSelectionChange event, passed on only while this window is active, and the
 * CheckSelectionChange tick, which compares caret start and message length with the values last
 * seen. Pane visibility drives real-time state: hiding pauses checking and sidebar tracking, and
 * showing resumes them. Summary and word cloud reports open their own windows, which are held in
 * fields that are cleared when those windows close.
 */
using ManagedOffice;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using BrideDor;
using BrideDor.ApplicationShared;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.Rephrase;
using BrideDor.Resources;
using BrideDor.Spark;
using BrideDor.ViewModels;
using BrideDor.ViewModels.SummaryReport;
using BrideDor.ViewModels.WordCloud;
using BrideDor.Views.Controls;
using BrideDor.Views.Onboarding;
using BrideDor.Views.PwaReports.Summary;
using BrideDor.Views.WordCloud;
using CalnoVex;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.ViewModels.Tags;
using MelmeFen.WordHighlights;
using SyvaVo;
using PRITENOTextObjectModel;
using EvleLio.Common;
using EvleLio.Common.MainRibbonMnu;
using TelroRia.SDK.Api;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SettingsWordCloud = BrideDor.ViewModels.WordCloud.SettingsWordCloud;

namespace SyneDex
{
	internal class OutlookAnalysisManager : OfficeAnalysisManager, IDisposable
	{
		public OutlookAddIn AddIn => OutlookAddIn.Current;
		public ManagedDocument Document => _doc;
		public IOutlookWindow Window => _window;
		/// <summary>
		/// Yields false when no task pane exists yet, because VM is then null and the lifted
		/// comparison with true gives false instead of throwing.
		/// </summary>
		public bool IsRealtimeOn => VM?.RealtimeEnabled == true;

		/// <summary>
		/// These pane-derived properties return null until EnsureTaskPane has created the pane.
		/// </summary>
		public IOverlaidWindow OfficeWindow => _taskPane?.Window;
		public override AnalysisViewModel VM => _taskPane?.Model;
		public HighlightOverlay HighlightOverlay => _taskPane?.Overlay;
		public ManagedSelection Selection => _wordApp.Selection;

		private bool IsTaskPaneVisible
		{
			get
			{
				if (_taskPane == null)
					return false;
				// The first read caches Pane.Visible, or false if there is no Pane. Later reads
				// return the cache, which OnTaskPaneVisibilityChanged keeps up to date.
				return _isTaskPaneVisible ?? (_isTaskPaneVisible = _taskPane.Pane?.Visible ?? false).Value;
			}
		}

		public event EventHandler<ManagedSelection> WindowSelectionChange;
		public event EventHandler RealtimeStarted, RealtimePaused, RealtimeStopped;

		private readonly IOutlookWindow _window;
		private readonly TaskPaneManager _taskPaneManager;
		private OurCustomTaskPane _taskPane;
		private RephraseManager _rephraseManager;
		private WinSummaryReport _summary2nWin;
		private WinWordCloud _winWordCloud;
		private SparkContinueManager _sparkContinueManager;
		/// <summary>
		/// Null means visibility has not been read or reported yet.
		/// </summary>
		private bool? _isTaskPaneVisible;
		/// <summary>
		/// Holds the queued first-run dialog so StopRealtime can abort it. The handler in
		/// StartRealtime clears it once the operation aborts or completes.
		/// </summary>
		private DispatcherOperation _pendingShowEnableRealTimeCheckingDialog;

		private bool _disposed;


		/// <summary>
		/// Both fields start at 0 and record the last caret start and content end that
		/// CheckSelectionChange saw.
		/// </summary>
		private int _selectionStart;    // Current selection start position
		private int _messageLength;     // Current length of message

		/// <summary>
		/// A null argument throws before any subscription is made. The Word application comes from
		/// the document and is released in Dispose.
		/// </summary>
		public OutlookAnalysisManager(IOutlookWindow window, ManagedDocument document, TaskPaneManager taskPaneManager)
		{
			_window = window ?? throw new ArgumentNullException(nameof(window));
			_doc = document ?? throw new ArgumentNullException(nameof(document));
			_taskPaneManager = taskPaneManager ?? throw new ArgumentNullException(nameof(taskPaneManager));
			_wordApp = _doc.Application;
			_wordApp.ManagedObject.WindowSelectionChange += OnWordWindowSelectionChange;

			GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
			PwaSettings.Instance.PropertyChanged += OnSettingsChanged;
		}

		/// <summary>
		/// The _disposed flag makes repeated calls do nothing. Removing the two pane-related
		/// handlers is harmless when no pane was ever created, because removing a handler that was
		/// never added is a no-op in C#.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
				return;

			_disposed = true;
			PwaSettings.Instance.PropertyChanged -= OnSettingsChanged;
			GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);
			AddIn.CheckSelectionChange -= CheckSelectionChange;
			_taskPaneManager.TaskPaneVisibilityChanged -= OnTaskPaneVisibilityChanged;
			_rephraseManager?.Dispose();
			_sparkContinueManager?.Dispose();

			if (_taskPane != null)
			{
				// StopRealtime reaches VM through _taskPane, so it must run before the pane is
				// removed and the field is cleared.
				StopRealtime();
				_taskPaneManager.RemoveTaskPane(_taskPane);
				_taskPane = null;
			}

			_summary2nWin?.Close();
			_winWordCloud?.Close();
			// The handler is removed before _wordApp, the event source, is disposed.
			_wordApp.ManagedObject.WindowSelectionChange -= OnWordWindowSelectionChange;
			_wordApp?.Dispose();
		}

		/// <summary>
		/// Returns false if authentication fails or a fresh start reports failure. A paused session
		/// is resumed instead of being started again. On success it shows the pane without taking
		/// focus, redraws the overlay, turns on selection tracking and raises RealtimeStarted.
		/// </summary>
		public bool StartRealtime()
		{
			// Clearing the field means StopRealtime never aborts an operation that has already
			// finished.
			void OnAbortedOrCompleted(object sender, EventArgs s)
			{
				_pendingShowEnableRealTimeCheckingDialog = null;
			}

			if (!AddIn.AuthenticateUser())
				return false;
			EnsureTaskPane();

			var highlightOverlay = _taskPane.Overlay;
			highlightOverlay.UnHide();

			var result = false;
			var resume = false;
			if (VM.RealtimePaused)
			{
				VM.ResumeRealtimeChecking();
				result = true;
				resume = true;
			}
			else
			{
				// This waits synchronously on the asynchronous start, so the calling thread is
				// held until checking has started or failed.
				result = VM
					.StartRealtimeChecking(new WordDocumentWrapper(_doc, (BaseNativeWindow)_taskPane.Window, true)).GetAwaiter().GetResult();
			}

			// Leave if we did not start
			if (!result)
				return false;

			// Both branches redraw the overlay, but only a hidden pane is shown first, and without
			// activation.
			if (!_taskPane.Pane.Visible)
			{
				_taskPaneManager.ShowTaskPane(_taskPane.Pane, _taskPane.Model, shouldActivate: false);
				highlightOverlay.ForceRedrawAndShow();
			}
			else
			{
				highlightOverlay.ForceRedrawAndShow();
			}

			VM.SelectionChangeTracking = true;

			// The dialog is queued only on a fresh start, never on a resume, and only while
			// AutoStartRealtimeOutlook has no stored answer. Background priority runs it after the
			// dispatcher's higher-priority work, rendering included.
			if (!resume && !PwaSettings.Instance.AutoStartRealtimeOutlook.HasValue)
			{
				_pendingShowEnableRealTimeCheckingDialog = TaskRunner.Instance.Dispatcher.BeginInvoke(
					new Action(ShowEnableRealTimeCheckingDialog),
				DispatcherPriority.Background);
				_pendingShowEnableRealTimeCheckingDialog.Aborted += OnAbortedOrCompleted;
				_pendingShowEnableRealTimeCheckingDialog.Completed += OnAbortedOrCompleted;
			}

			RealtimeStarted?.Invoke(this, null);
			return true;
		}

		/// <summary>
		/// Does nothing without a task pane. RealtimePaused is raised only when checking was
		/// actually enabled and gets paused here.
		/// </summary>
		private void PauseRealtime()
		{
			if (_taskPane == null)
				return;

			if (VM.RealtimeEnabled)
			{
				VM.PauseRealtimeChecking();
				RealtimePaused?.Invoke(this, null);
			}
		}

		public void StopRealtime()
		{
			if (_taskPane == null)
				return;

			// A session that is only paused can also be stopped. Stopping aborts the pending
			// dialog, turns tracking off and hides the pane.
			if (VM.RealtimeEnabled || VM.RealtimePaused)
			{
				_pendingShowEnableRealTimeCheckingDialog?.Abort();
				VM.SelectionChangeTracking = false;
				VM.StopRealtimeChecking();
				_taskPaneManager.HideTaskPane(_taskPane.Pane);
				RealtimeStopped?.Invoke(this, null);
			}
		}

		public void ToggleRealtime()
		{
			EnsureTaskPane();

			// The metric label reflects the state before the toggle. For example, with checking
			// enabled it logs "Real-Time Off" and then calls StopRealtime.
			var hadRealtime = VM.RealtimeEnabled;
			AppInsights.TrackEvent(ProductMetricsType.View, hadRealtime ? "Real-Time Off" : "Real-Time On",
				ProductMetricsLocation.TabHome);

			if (hadRealtime)
			{
				StopRealtime();
			}
			else
			{
				StartRealtime();
			}
		}

		public void StartSidebar()
		{
			EnsureTaskPane();
			// Tracking is restored only when real-time is off and a previous analysis left tags.
			// StartRealtime handles its own redraw.
			if (!VM.RealtimeEnabled && VM.SdkTags != null && VM.SdkTags.Any())
			{
				VM.SelectionChangeTracking = true;
				_taskPane.Overlay.ForceRedrawAndShow();
			}
		}

		/// <summary>
		/// Only turns tracking off; the tags stay in the view model, so StartSidebar can bring them
		/// back.
		/// </summary>
		private void PauseSidebar()
		{
			if (_taskPane == null)
				return;
			VM.SelectionChangeTracking = false;
		}

		private IOverlaidWindow CreateNativeWindow()
		{
			// An ExplorerWindow gets an OutlookInlineNativeWindow built from its Explorer, and an
			// InspectorWindow gets an OutlookNativeWindow built from its Inspector. Any other
			// window type throws NotSupportedException.
			switch (_window)
			{
				case ExplorerWindow wnd:
					return new OutlookInlineNativeWindow(_doc, wnd.Explorer);
				case InspectorWindow wnd:
					return new OutlookNativeWindow(_doc, wnd.Inspector);
			}

			throw new NotSupportedException();
		}

		private AnalysisViewModel CreateAnalysisViewModel(IOverlaidWindow window)
		{
			// The redraw callback reads _taskPane at call time, so it does nothing until the pane
			// field is assigned.
			var vm = new AnalysisViewModel(PwaSettings.Instance, AddIn.PwaService, () => _taskPane?.Overlay?.ForceRedrawDebounced(), window, false, isOutlook: true, _doc.FullName, "Microsoft Outlook");
			vm.DocumentTypeDataChanged += (a, b) => vm.SaveDocumentTypeData(_doc);
			// A sidebar report request runs as a Check action with the requested report names,
			// recorded as coming from the sidebar.
			vm.RequestViewReport += (_, e) => DoAction(EnumMainRibbonActions.Check, e.ReportNames, ProductMetricsLocation.Sidebar);
			vm.RequestClearAllHighlights += (a, b) => ClearAllHighlights();
			vm.RequestStartRealtime += (a, b) => StartRealtime();
			vm.RequestRefreshReport += this.OnRequestRefreshReport;
			return vm;
		}

		/// <summary>
		/// Builds the COM pane, the overlay window and the view model, then AddTaskPane joins them.
		/// It is called only when _taskPane is null, so the two subscriptions below are made once.
		/// </summary>
		private OurCustomTaskPane CreateTaskPane()
		{
			var taskPane = _taskPaneManager.CreateTaskPane(_window.ManagedComWindow);
			var window = CreateNativeWindow();
			var vm = CreateAnalysisViewModel(window);

			var tp = _taskPaneManager.AddTaskPane(taskPane, vm, window);

			// The rephrase manager needs the overlay of the joined pane, so it is created after
			// AddTaskPane.
			_rephraseManager = new RephraseManager(_wordApp, vm, tp.Overlay, null);


			_taskPaneManager.TaskPaneVisibilityChanged += OnTaskPaneVisibilityChanged;
			AddIn.CheckSelectionChange += CheckSelectionChange;

			return tp;
		}

		private void EnsureTaskPane()
		{
			if (_taskPane == null)
			{
				_taskPane = CreateTaskPane();
			}

			// This check runs on every call, not only when the pane is created.
			// RunOnHighlightWindowCreated waits until the highlight window exists, and
			// EnsureSparkContinueManager creates at most one manager.
			if (SparkContinueManagerBase.IsFeatureEnabled)
			{
				_taskPane.Overlay.RunOnHighlightWindowCreated(EnsureSparkContinueManager);
			}
		}

		/// <summary>
		/// Runs only while this window is active and its pane is visible. For example, typing one
		/// character at caret 10 in a message of 50 gives start 11 and end 51; both values differ
		/// from the stored pair, so the change is handled.
		/// </summary>
		private void CheckSelectionChange(object sender, EventArgs e)
		{
			if (!_window.Active || !IsTaskPaneVisible)
				return;

			using (var app = _doc.Application)
			using (var selection = app.Selection)
			{
				if (selection != null)
				{
					var start = selection.Start;
					using (var content = _doc.Content)
					{
						var end = content.End;

						if (start != _selectionStart || end != _messageLength)
						{
							_selectionStart = start;
							_messageLength = end;
							HandleSelectionChange(selection);
						}
					}
				}
			}
		}

		/// <summary>
		/// Acts only in the main text story and only on a collapsed caret, since the caller stored
		/// the selection start in _selectionStart.
		/// </summary>
		private void HandleSelectionChange(ManagedSelection selection)
		{
			if (selection.StoryType != WdStoryType.wdMainTextStory)
				return;

			var end = selection.End;
			if (_selectionStart == end)
			{
				try
				{
					if (VM.SidebarVM != null)
					{
						// A caret resting at the end of the current tag's range keeps that tag.
						// Errors while reading the range are ignored, and the code goes on to
						// reset the position.
						var range = VM.CurrentTag?.Range?.GetRange();

						if (range != null && range.End == end)
							return;
					}
				}
				catch
				{
					// ignore
				}

				using (var range = selection.Range)
				{
					VM.SetCurrentPosition(new WordRange(range, true, ""), noScroll: false);
				}
			}
		}

		// Outlook's messages share one Word application, which tells of a selection change in any of them: this window's is the active one.
		private void OnWordWindowSelectionChange(Selection Sel)
		{
			if (_window.Active)
				OnWindowSelectionChange(Sel);
		}

		/// <summary>
		/// The ManagedSelection is disposed after all three consumers run, so WindowSelectionChange
		/// subscribers must not keep it. An exception is logged rather than rethrown, which skips
		/// the consumers after it.
		/// </summary>
		private void OnWindowSelectionChange(Selection Sel)
		{
			try
			{
				using (var s = new ManagedSelection(Sel))
				{
					_rephraseManager?.HandleSelectionChange(s);
					_sparkContinueManager?.HandleSelectionChange(s);
					WindowSelectionChange?.Invoke(this, s);
				}
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}


		/// <summary>
		/// Returns false only when authentication fails and true otherwise. Summary2n and WordCloud
		/// open their own windows. Every other action runs a sidebar analysis whose tag is a
		/// comma-separated list of report names.
		/// </summary>
		public override bool DoAction(EnumMainRibbonActions action, string tag, ProductMetricsLocation location)
		{
			if (!AddIn.AuthenticateUser())
				return false;
			EnsureTaskPane();
			if (action != EnumMainRibbonActions.WordCloud)
				AppInsights.TrackRunReport(location, tag, _doc.GetWordCount());

			bool handled = false;
			switch (action)
			{
				case EnumMainRibbonActions.Summary2n:
					RunSummaryReport();
					handled = true;
					break;
				case EnumMainRibbonActions.WordCloud:
					RunWordCloud();
					handled = true;
					break;
			}

			if (!handled)
			{
				var wnd = _taskPane.Window;
				var vm = _taskPane.Model;
				// Any running analysis is cancelled before its regeneration state is replaced.
				// Cancelling the new state clears the highlights.
				vm.CurrentRegenState?.Cts.Cancel();
				vm.CurrentRegenState = new SettingsWordCloud.RegenState
				{
					Cts = new CancellationTokenSource(),
				};

				vm.CurrentRegenState.EvCancelled += (a, b) => ClearAllHighlights();

				var progress = new SpinnerProgress(wnd.GetHwnd(), v => { });
				// Runs started from the sidebar are flagged as coming from real-time.
				var initiatedFromRealtime = location == ProductMetricsLocation.Sidebar;
				progress.Execute(async () =>
				{
					await DoActionCommon(tag, progress, initiatedFromRealtime);
				}, vm.CurrentRegenState.Cts);

				vm.SelectionChangeTracking = true;
			}

			return true;
		}

		/// <summary>
		/// Does nothing without a pane. StopRealtime hides the pane only when a session was on, so
		/// the explicit hide covers the case where none was.
		/// </summary>
		public void ClearAllHighlights()
		{
			if (_taskPane == null)
				return;
			VM.ClearAll();
			StopRealtime();
			VM.SelectionChangeTracking = false;
			_taskPaneManager.HideTaskPane(_taskPane.Pane);
		}

		/// <summary>
		/// Stops real-time first, then analyses the whole message. With more than 100 paragraphs,
		/// the empty-text check is skipped. Otherwise whitespace-only text shows the no-text
		/// message and returns. For example, tag "a,b" becomes the report list ["a","b"].
		/// </summary>
		private async Task DoActionCommon(string tag, IProgress progress, bool initiatedFromRealtime)
		{
			using (var document = _doc)
			{
				var vm = VM;
				StopRealtime();

				var selectionMode = SelectionMode.All;
				// The overlay is captured before the await so it can be redrawn once the analysis
				// succeeds.
				var hwnd = _taskPane.Overlay;

				using (var selectionWrapper = GetSelectionWrapper(_doc, progress, selectionMode, vm.CurrentRegenState.Cts.Token))
				{
					bool tooManyParas = false;
					bool noText = false;
					if (selectionMode == SelectionMode.All)
					{
						using (var paras = _doc.Paragraphs)
						{
							if (paras.Count > 100)
							{
								tooManyParas = true;
							}
						}

						if (!tooManyParas)
						{
							string text;
							using (var ptm = GetAllText(_doc, isCheckOnly: true))
							{
								text = ptm?.Text ?? string.Empty;
							}
							noText = string.IsNullOrEmpty(text.Trim());
						}
					}

					if (noText)
					{
						AddIn.NoTextCancelMsg();
						return;
					}

					using (var wnd = GetWindowFromDoc(_doc))
					{
						wnd?.SetFocus();
					}
					var tp = _taskPane;
					// The pane stays hidden while the analysis runs. It is shown and activated
					// only on an OK result, and a Login result asks the add-in to log in.
					if (tp != null)
						_taskPaneManager.HideTaskPane(_taskPane.Pane);

					var result = await vm.Analyze(progress, selectionWrapper, vm.CurrentRegenState.Cts.Token, tag.Split(',').ToList(), initiatedFromRealtime, true)
						.WithUIContext();

					if (result == AnalysisResult.OK)
					{
						if (vm != null)
						{
							vm.SelectionChangeTracking = true;
						}
						_taskPaneManager.ShowTaskPane(tp.Pane, vm, shouldActivate: true);
						hwnd?.ForceRedrawAndShow();
					}
					else if (result == AnalysisResult.Login)
					{
						AddIn.OnLoginRequested(null);
					}
				}
			}
		}

		private ISelectionWrapper GetSelectionWrapper(ManagedDocument document, IProgress progress, SelectionMode selMode, CancellationToken ct)
		{
			return new OutlookSelectionWrapper(document, progress, SelectionMode.All, false);
		}

		/// <summary>
		/// When no progress is given, a DummyProgress is used. The wrapper is disposed on return,
		/// and callers dispose the returned map with using.
		/// </summary>
		private ITextPositionMap GetAllText(ManagedDocument d, bool isCheckOnly, IProgress progress = null, CancellationToken ct = default)
		{
			if (progress == null)
				progress = new DummyProgress();

			using (var selectionWrapper = new OutlookSelectionWrapper(d, progress, SelectionMode.All, false))
			{
				return selectionWrapper.GetText(progress, ct, false);
			}
		}

		private ManagedWindow GetWindowFromDoc(ManagedDocument activeDoc)
		{
			// Callers use null-conditional calls on this result, so the focus step does nothing
			// when it is null.
			return null;
		}

		private void RunSummaryReport()
		{
			string allText;
			using (var ptm = GetAllText(_doc, isCheckOnly: true))
			{
				allText = ptm?.Text ?? string.Empty;
			}

			// Whitespace-only text shows the no-text message. Otherwise the summary runs with no
			// progress and no cancellation.
			if (string.IsNullOrEmpty(allText.Trim()))
			{
				AddIn.NoTextCancelMsg();
				return;
			}
			DoSummary2n(null, CancellationToken.None);
		}

		/// <summary>
		/// As an async void method, its exceptions cannot reach a caller, so the outer catch logs
		/// them. The request carries the whole message text, its predominant language (English if
		/// unknown), and the pane's writing style and document type.
		/// </summary>
		async void DoSummary2n(IProgress progress, CancellationToken ct)
		{
			try
			{
				progress?.UpdateStatus(AppStrings.AnalysisViewModel_Analyze_Loading_Text, 0, 0);
				using (var ptm = GetAllText(_doc, isCheckOnly: false, progress, ct))
				{
					var allText = ptm?.Text;
					var language = ptm?.PredominantLanguage ?? ApiLanguageEnum.En;
					var currentVM = _taskPane.Model;
					var api = PwaApiFactory.SummaryApi();
					var request = new SummaryAnalysisRequest(allText, new List<TextFormatting>(),
						new AnalysisSettings(11, 18, 30, 25, 40, 3, 15, 4, 2, 30, 0, 0.6, 6), null, null, null, true,
						null,
						(SummaryAnalysisRequest.StyleEnum)currentVM.WritingStyle,
						currentVM?.DocumentType?.Id,
						(SummaryAnalysisRequest.LanguageEnum)language,
						null);
					SummaryReportViewModel vm = null;

					// Show window now, even before we get the results
					if (_summary2nWin != null)
						_summary2nWin.Close();

					if (_summary2nWin == null)
					{
						var wnd = _taskPane.Window;
						_summary2nWin = new WinSummaryReport(SummaryReportKind.Rich, wnd.GetHwnd());
						_summary2nWin.Closed += (a, b) => _summary2nWin = null;

						_summary2nWin.Show();

						vm = _summary2nWin.VM;
					}
					else
					{
						vm = _summary2nWin.VM;
						if (vm.IsBusy)
							return;
					}
					// Cancelling the report's regeneration state closes the window.
					vm.SetBusy();
					vm.CurrentRegenState.EvCancelled += (a, b) => _summary2nWin?.Close();

					try
					{
						var response2 = await api.PostAsync(request).WithUIContext();
						// The response is dropped if the run was cancelled or the window closed
						// during the request.
						if (vm.CurrentRegenState.IsCancelled || _summary2nWin == null)
							return;
						TaskRunner.Instance.BeginInvoke(() => vm.LoadReportData(response2.Text), true);
					}
					catch (ApiException ex)
					{
						_summary2nWin?.Close();
						_summary2nWin = null;
						// On a 401, a login request is queued. Other API errors only close the
						// window. The finally clears the busy state on every path, including the
						// early return above.
						if (ex.ErrorCode == 401)
						{
							TaskRunner.Instance.BeginInvoke(() =>
								AddIn.OnLoginRequested(null));
						}
					}
					finally
					{
						vm.IsBusy = false;
					}
				}
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void RunWordCloud()
		{
			string text;
			ApiLanguageEnum? language;
			using (var ptm = GetAllText(this._doc, isCheckOnly: true))
			{
				text = ptm?.Text;
				language = ptm?.PredominantLanguage;
			}

			// Text longer than the threshold needs confirmation. Choosing No, or closing the
			// dialog without an answer, returns without opening the window.
			if (text.Length > PwaSettings.AnalysisTextLengthThreshold)
			{
				if (!new ContentDialog()
				{
					Title = AppStrings.Continue_with_large_text,
					Content = AppStrings.You_have_chosen_to_analyze_a_large_amount_of_text,
					PrimaryButtonText = "Yes",
					SecondaryButtonText = "No",
				}.ShowDialog().GetValueOrDefault())
				{
					return;
				}
			}

			SettingsWordCloud.WordCloudSettingsViewModel vm = null;

			// If there is no window, create a window
			if (_winWordCloud == null)
			{
				_winWordCloud = new WinWordCloud();
				_winWordCloud.Width = 800;
				_winWordCloud.Height = 600;

				_winWordCloud.MinWidth = 300;
				_winWordCloud.MinHeight = 300;

				vm = new SettingsWordCloud.WordCloudSettingsViewModel();

				_winWordCloud.Closed += (a, b) => _winWordCloud = null;
			}
			else
			{
				// If there is already a window, use it
				vm = _winWordCloud.DataContext as SettingsWordCloud.WordCloudSettingsViewModel;

				// Can't recreate word cloud when busy
				if (vm.IsBusy)
					return;
			}

			vm.Language = language ?? ApiLanguageEnum.En;
			// The text is read again on each regeneration, so later edits to the message are
			// included.
			vm.GetDocText = () =>
			{
				using (var document = _doc)
				{
					if (document != null)
					{
						var selMode = WordUtils.GetSelectionMode(document);

						using (var selectionWrapper = GetSelectionWrapper(document, null, selMode, default(CancellationToken)))
						{
							using (var textPositions = selectionWrapper.GetText(null, default(CancellationToken), false))
							{
								var str = textPositions.Text;
								return str;
							}
						}
					}
				}
			
				return string.Empty;
			};

			_winWordCloud.DataContext = vm;
			_winWordCloud.Show();
			_winWordCloud.Focus();

			vm.CmdRegenerate.Execute(null);
		}

		private void OnTaskPaneVisibilityChanged(object sender, TaskPaneVisibilityChangedEventArgs e)
		{
			// The pane manager raises this event for any pane, so only events whose model is this
			// manager's view model are handled.
			if (e.Model != VM)
				return;

			_isTaskPaneVisible = e.IsVisible;
			if (!e.IsVisible)
			{
				if (VM.RealtimeEnabled)
					PauseRealtime();
				// Cleanup highlight
				PauseSidebar();
			}
			else
			{
				// StartRealtime resumes a paused session here instead of starting a new one.
				if (VM.RealtimePaused)
					StartRealtime();

				// If sidebar was showing, set the highlight
				StartSidebar();
			}

			// The overlay shows tags only while the pane is visible.
			if (_taskPane.Overlay != null)
				_taskPane.Overlay.ShowTags = e.IsVisible;
		}

		private void ShowEnableRealTimeCheckingDialog()
		{
			var settings = PwaSettings.Instance;
			// The check is repeated because the dialog was queued, and the answer may have been
			// stored by the time it runs. Closing the dialog without a choice stores false.
			if (!settings.AutoStartRealtimeOutlook.HasValue)
			{
				settings.AutoStartRealtimeOutlook = new EnableRealTimeCheckingView()
				{
					OwnerHandle = _taskPane.Window.GetHwnd()
				}.ShowDialog().GetValueOrDefault();
				settings.Save();
			}
		}

		private void EnsureSparkContinueManager()
		{
			// Creation is deferred until the highlight window exists, so this may run after
			// Dispose or after the feature is switched off.
			if (_disposed || !SparkContinueManagerBase.IsFeatureEnabled)
				return;

			if (_sparkContinueManager == null)
			{
				// The selection and active state are passed as lambdas, so the manager reads their
				// current values each time.
				_sparkContinueManager = new SparkContinueManager(
					_doc,
					VM,
					_taskPane.Overlay.HighlightWindow,
					() => _wordApp.Selection,
					() => _window.Active);
			}
		}

		private void OnSparkContinueIsEnabledChanged()
		{
			if (SparkContinueManagerBase.IsFeatureEnabled)
			{
				_taskPane?.Overlay?.RunOnHighlightWindowCreated(EnsureSparkContinueManager);
			}
			else
			{
				// Disposing and clearing the manager lets a later re-enable create a fresh one.
				_sparkContinueManager?.Dispose();
				_sparkContinueManager = null;
			}
		}

		private void OnFeatureStateChanged(FeatureStateChangedMessage m)
		{
			if (m.FeatureName == "ExtendedRephrasingOnDemand")
			{
				OnSparkContinueIsEnabledChanged();
			}
		}

		private void OnSettingsChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(PwaSettings.SparksOn))
			{
				// The change is queued through TaskRunner instead of run inline, so the Spark
				// manager is created or disposed there, whatever thread raised the setting change.
				TaskRunner.Instance.BeginInvoke(OnSparkContinueIsEnabledChanged);
			}
		}
	}
}
