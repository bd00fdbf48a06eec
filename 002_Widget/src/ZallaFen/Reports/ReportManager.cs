using GalaSoft.MvvmLight;
using ZallaFen.Views;
using BrideDor;
using BrideDor.Messages;
using BrideDor.ViewModels;
using CalnoVex;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Text;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using PRITENOTextObjectModel;
using System.Threading;

namespace ZallaFen.Reports
{
	/// <summary>
	/// <para>
	/// Runs, refreshes and closes the report of an <see cref="AttachedEditorBase"/>.
	/// Starting a new report cancels the previous one, and only one report is loaded at the same time.
	/// </para>
	/// </summary>
	public class ReportManager : ObservableObject, IAsyncDisposable
	{
		private readonly AttachedEditorBase _editor;
		private readonly AsyncLock _stateLock;

		private CancellationTokenSource? _reportCts;

		// Report properties. Only one report can be loaded at the same time.
		private string[]? _reports;
		private string? _reportName;
		private bool _initiatedFromRealtime;
		private ReportState _state;
		private bool _isDisposed;

		internal ReportManager(AttachedEditorBase editor, AsyncLock stateLock)
		{
			_editor = editor ?? throw new ArgumentNullException(nameof(editor));
			_stateLock = stateLock ?? throw new ArgumentNullException(nameof(stateLock));
		}

		/// <summary>
		/// Primary sidebar title.
		/// </summary>
		public string? ReportName
		{
			get => _reportName;
			private set
			{
				// Ordinal comparison; PropertyChanged is raised only on an actual change,
				// including to or from null.
				if (string.Equals(_reportName, value, StringComparison.Ordinal)) return;
				_reportName = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// If report has been launched from realtime suggestion add a button to change back to realtime.
		/// </summary>
		public bool InitiatedFromRealtime
		{
			get => _initiatedFromRealtime;
			private set
			{
				if (_initiatedFromRealtime == value) return;
				_initiatedFromRealtime = value;
				RaisePropertyChanged();
			}
		}

		public ReportState State
		{
			get => _state;
			private set
			{
				if (_state == value) return;
				_state = value;
				RaisePropertyChanged();
			}
		}

		public bool IsDisposed
		{
			get => _isDisposed;
			private set
			{
				if (_isDisposed == value) return;
				_isDisposed = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Runs a new report. <see cref="CloseReportAsync"/> can be called at anytime to cancel a running report.
		/// </summary>
		/// <param name="reports">The reports to run.</param>
		/// <param name="displayName">The title to display when the report is loaded.</param>
		/// <param name="initiatedFromRealtime">If this report was started from a realtime suggestion.</param>
		/// <param name="cancellationToken">A token that can cancel a report before it completes.</param>
		/// <returns>An awaitable Task.</returns>
		public async Task RunReportAsync(string[] reports, string displayName, bool initiatedFromRealtime = false, CancellationToken cancellationToken = default)
		{
			ThrowIfDisposed();
			await ThreadSwitcher.ResumeForeground(DispatcherPriority.Normal);

			// Cancel previous report if running. Releasing the stateLock for current run.
			CancelRunningReport();

			// This lock may wait for current report to close before executing
			using (await _stateLock.LockAsync())
			{
				// The previous run was cancelled before the lock was taken, so it can unwind and
				// release the lock; this run then starts from its cancellation cleanup.
				await RunReportAsyncImpl(reports, displayName, initiatedFromRealtime, cancellationToken);
			}
		}

		/// <summary>
		/// This function refreshes the report based on the document contents.
		/// If there is currently no report loaded it throws an exception.
		/// </summary>
		/// <returns>An awaitable task</returns>
		/// <exception cref="InvalidOperationException">Throws invalid operation exception is no report is loaded</exception>
		public async Task RefreshReportAsync()
		{
			ThrowIfDisposed();
			await ThreadSwitcher.ResumeForeground(DispatcherPriority.Normal);

			// Save parameters, if any. If _reports are null, then no report is open.
			var reports = _reports;
			var reportName = ReportName;

			// Cancel previous report if running. Releasing the stateLock for current run.
			CancelRunningReport();

			// This lock may wait for current report to close before executing
			using (await _stateLock.LockAsync())
			{
				// The check runs under the lock, so the refresh throws only after any cancelled
				// run has finished its cleanup.
				if (reports == null || reportName == null)
				{
					throw new InvalidOperationException("Cannot refresh report when no report is loaded.");
				}

				AppInsights.TrackEvent(
						ProductMetricsType.Page,
						"Refresh ReportSideBar",
						ProductMetricsLocation.ReportSideBar,
						eventData: new Dictionary<string, string>()
						{
							{ "report", string.Join(",", reports) }
						});

				await RunReportAsyncImpl(reports, reportName, InitiatedFromRealtime);
			}
		}

		/// <summary>
		/// Removes all tags from the document and closes the side bar. Cancels any ongoing operation to load a report.
		/// When this function returns the manager can be reused to load another report.
		/// </summary>
		/// <returns>An awaitable Task.</returns>
		public async Task CloseReportAsync()
		{
			ThrowIfDisposed();
			await ThreadSwitcher.ResumeForeground(DispatcherPriority.Normal);

			// Cancel previous report if running. Releasing the stateLock for current run.
			CancelRunningReport();

			using (await _stateLock.LockAsync())
			{
				// Make sure close code don't run if nothing was ever opened.
				if (State != ReportState.None)
				{
					// State None means nothing is open or it was already closed, so the close is
					// skipped.
					await CloseReportAsyncImpl();
				}
			}
		}

		/// <summary>
		/// Disposes this instance and properly closes any open report.
		/// </summary>
		/// <returns>An awaitable Task.</returns>
		public async ValueTask DisposeAsync()
		{
			// Make sure dispose is only called once.
			if (IsDisposed) return;
			// Set before awaiting the close, so a second or concurrent call returns at the check
			// above.
			IsDisposed = true;

			try
			{
				await CloseReportAsyncImpl();
			}
			catch (Exception e)
			{
				// Close errors are only logged, so disposal never throws.
				GlobalExceptionHandler.LogError(e);
			}
		}

		#region Implementation

		internal void CancelRunningReport()
		{
			_reportCts?.Cancel();
		}

		/// <summary>
		/// With resetState false, tags and analysis are cleared but the report parameters and State
		/// stay as they are.
		/// </summary>
		internal async Task CloseReportAsyncImpl(bool resetState = true)
		{
			await ThreadSwitcher.ResumeForeground(DispatcherPriority.Normal);

			// Always run closing code on the correct text thread to close it in the correct state.
			await _editor.TextTaskRunner.InvokeAsync(() =>
			{
				_editor.AnalysisVM.UnMarkCurrentTags();
				_editor.AnalysisVM.ClearAll();
			});

			if (resetState)
			{
				ResetState();
			}
		}

		private async Task RunReportAsyncImpl(string[] reports, string displayName, bool initiatedFromRealtime, CancellationToken cancellationToken = default)
		{
			using var cts = new CancellationTokenSource();
			using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cts.Token, cancellationToken);
			var ct = linkedCts.Token;

			// Publishing the linked source lets CancelRunningReport stop this run, whether the
			// cancel comes from another call or from the caller's token.
			_reportCts = linkedCts;

			// Update state so that If report is requested again, it does not request a duplicate analysis
			_reports = reports;
			ReportName = displayName;
			InitiatedFromRealtime = initiatedFromRealtime;
			State = ReportState.Loading;

			try
			{
				var document = await ((BrideDor.IDocumentProvider)_editor).GetDocumentAsync();
				AppInsights.TrackRunReport(initiatedFromRealtime ? ProductMetricsLocation.RealtimeSuggestion : ProductMetricsLocation.ReportSideBar, string.Join(",", reports), document.WordCount);

				// Make sure we cancel display tags when running reports.
				await _editor.StopRealtimeChecking(false, SidebarMode.Reports);

				// Cancellation is checked after each await, so a cancelled run stops before it
				// starts the next step.
				ct.ThrowIfCancellationRequested();

				// Also make sure that we close currently open report if running.
				await CloseReportAsyncImpl(false);

				ct.ThrowIfCancellationRequested();

				var toCheck = await _editor.TextTaskRunner.InvokeAsync(() => _editor.GetRangeForAnalysis());

				ct.ThrowIfCancellationRequested();

				// Analyze is awaited on the UI context and receives the linked token, so it can
				// also stop early.
				var report = await SynchronizationContextHelper.WithUIContext(_editor.AnalysisVM.Analyze(null, new DesktopSelectionWrapper(toCheck), ct, reports.ToList(), initiatedFromRealtime, false));

				ct.ThrowIfCancellationRequested();

				// This is how we know if the report was successfully loaded.
				switch (report)
				{
					case AnalysisResult.Success:
						// An empty or null display name falls back to the title reported by the
						// sidebar.
						if (string.IsNullOrEmpty(ReportName))
						{
							ReportName = _editor.AnalysisVM.SidebarVM.ReportTitle;
						}

						_editor.AnalysisVM.SelectionChangeTracking = true;
						_editor.Overlay?.ForceRedrawAndShow();

						State = ReportState.Loaded;
						break;
					case AnalysisResult.TextIsEmpty:
						State = ReportState.DocumentEmpty;
						break;
					case AnalysisResult.NoAccessToken:
					case AnalysisResult.Login:
						State = ReportState.Error;
						// A run that completes after disposal does not prompt for login.
						if (!IsDisposed)
						{
							Messenger.Default.Send(new LoginRequestedMessage());
						}
						break;

					case AnalysisResult.Failure:
					default:
						State = ReportState.Error;
						break;
				}
			}
			catch (OperationCanceledException)
			{
				// If CancellationTokenSource is awaiting the TextTaskRunner when CloseReportAsync is called,
				// then the UI tags have not been added at all.Just call close, the rest will be handled.
				await CloseReportAsyncImpl();
				return;
			}
			catch (Exception e)
			{
				GlobalExceptionHandler.LogError(e);
				State = ReportState.Error;
			}
			finally
			{
				// Cleared before the using declarations dispose the sources, so a later
				// CancelRunningReport has nothing to cancel once this run has ended.
				_reportCts = null;
			}
		}

		private void ResetState()
		{
			_reports = null;
			ReportName = null;
			InitiatedFromRealtime = false;
			State = ReportState.None;
		}

		private void ThrowIfDisposed()
		{
			if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
		}

		#endregion
	}
}
