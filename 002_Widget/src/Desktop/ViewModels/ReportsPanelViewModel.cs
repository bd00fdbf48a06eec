/*
 * Drives the reports side panel, whose state follows the editor's ReportManager. The constructor
 * builds the fixed report list, creates the commands and subscribes to ReportManager and
 * feature-toggle changes. It then derives the first State. Clicking a list item runs a report
 * through ReportManager or opens the summary through SummaryReportRunner. Each later
 * ReportManager.State change is mapped to a ReportsPanelState, which drives which view shows and
 * whether Refresh is enabled. Cleanup must be called to detach the ReportManager handler and
 * dispose the summary runner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZallaFen.Reports;
using ZallaFen.Settings;
using BrideDor;
using BrideDor.Messages;
using BrideDor.ViewModels;
using BrideDor.ViewModels.SummaryReport;
using CalnoVex;
using EvleLio.Common.MainRibbonMnu;

namespace ZallaFen.ViewModels
{
  #region ReportsPanelViewModel

  public class ReportsPanelViewModel : ViewModelBase
  {
    private readonly IAttachedEditor _editor;
    private readonly PritenoSettings _settings = PritenoSettings.Instance;
    private readonly SummaryReportRunner _summaryReportRunner;
    /// <summary>
    /// Null until the first report run after OnShow, which resets it. RunReportAsync then records
    /// whether realtime analysis was on at that moment.
    /// </summary>
    private bool? _wasRealtimeOn;
    private ReportsPanelState _state;
    private ICollectionView _groups;
    private bool _showMessage;

    // Constructor
    public ReportsPanelViewModel(IAttachedEditor editor, Window parentWindow)
    {
      // Every later member reaches ReportManager and AnalysisVM through the editor, so a null
      // editor is rejected here rather than failing later.
      _editor = editor ?? throw new ArgumentNullException(nameof(editor));
      _summaryReportRunner = new SummaryReportRunner(editor, parentWindow);
      InitializeGroups();
      ShowMessage = _settings.ShowReportsPanelMessage;
      GoBackCommand = new RelayCommand(GoBack);
      RefreshCommand = new RelayCommand(Refresh, CanRefresh);
      CloseCommand = new RelayCommand(Close);
      CloseMessageCommand = new RelayCommand(CloseMessage);
      // Only editors that support reports are followed. For any other editor, UpdateState settles
      // on NotSupported and never reads ReportManager.State.
      if (_editor.SupportsReports)
      {
        ReportManager.PropertyChanged += ReportManager_PropertyChanged;
      }
      // base.Cleanup in MvvmLight's ViewModelBase unregisters this instance from the messenger, so
      // Cleanup needs no explicit unregister for this message.
      MessengerInstance.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
      // Runs after the commands are assigned, because UpdateState calls
      // RefreshCommand.RaiseCanExecuteChanged and would hit a null command if called earlier.
      UpdateState();
    }

    public ReportsPanelState State
    {
      get => _state;
      private set
      {
        if (_state == value)
        {
          return;
        }
        _state = value;
        // ShowRefreshButton has no backing field and is computed from State, so bindings only see
        // it change when State's setter announces it.
        RaisePropertyChanged(nameof(ShowRefreshButton));
        RaisePropertyChanged(nameof(State));
      }
    }

    public ICollectionView Groups
    {
      get => _groups;
      private set
      {
        if (Equals(_groups, value))
        {
          return;
        }
        _groups = value;
        RaisePropertyChanged(nameof(Groups));
      }
    }

    /// <summary>
    /// Computed from the toggle on every read. OnFeatureStateChanged raises the change notification
    /// when this toggle flips.
    /// </summary>
    public bool UseLegacyUI => !FeatureToggleManager.Instance.IsFeatureEnabled("StoryEditingProduction");

    public bool ShowMessage
    {
      get => _showMessage;
      private set
      {
        if (_showMessage == value)
        {
          return;
        }
        _showMessage = value;
        RaisePropertyChanged(nameof(ShowMessage));
      }
    }

    public string Message => "TelroRia analyzes your writing and offers suggestions in 25+ reports.";

    /// <summary>
    /// Unlike CanRefresh, this includes Loading. While a report loads, the button is therefore
    /// visible but disabled.
    /// </summary>
    public bool ShowRefreshButton
    {
      get
      {
        switch (State)
        {
          case ReportsPanelState.Details:
          case ReportsPanelState.Loading:
          case ReportsPanelState.Error:
          case ReportsPanelState.DocumentEmpty:
            return true;
          default:
            return false;
        }
      }
    }

    public AnalysisViewModel AnalysisVM => _editor.AnalysisVM;

    public RelayCommand GoBackCommand { get; }

    public RelayCommand RefreshCommand { get; }

    public RelayCommand CloseCommand { get; }

    public RelayCommand CloseMessageCommand { get; }

    public string GoBackCommandText
    {
      // Kept current by ReportManager_PropertyChanged, which re-raises this property whenever
      // InitiatedFromRealtime changes.
      get => ReportManager.InitiatedFromRealtime ? "Back to Realtime" : "Back to All Reports";
    }

    private ReportManager ReportManager => _editor.ReportManager;

    public async Task RunReportAsync(string id, string name)
    {
      // The ??= assigns only while the field is null. The first run after OnShow records the
      // realtime flag, and later runs in the same showing leave it unchanged, even if realtime has
      // since been turned off.
      _wasRealtimeOn ??= AnalysisVM.RealtimeEnabled;
      await ReportManager.RunReportAsync(new[] {id}, name);
    }

    public void RunSummaryReport(SummaryReportKind kind, string id)
    {
      _summaryReportRunner.RunReport(kind, ProductMetricsLocation.RealtimeSummaryPanel);
    }

    public override void Cleanup()
    {
      // Detaches the handler added in the constructor so ReportManager no longer holds this view
      // model. The runner is disposed afterwards.
      ReportManager.PropertyChanged -= ReportManager_PropertyChanged;
      _summaryReportRunner.Dispose();
      base.Cleanup();
    }

    internal void OnShow()
    {
      _wasRealtimeOn = null;
    }

    internal void OnClose()
    {
      _ = _editor.StartRealtimeAsync();
    }

    private void InitializeGroups()
    {
      // Built once and shown as two fixed groups: a single Summary entry that opens in a new
      // window, then one entry per report group from the ribbon menu.
      Groups = new ListCollectionView(new ObservableCollection<ReportListItemGroup>
      {
        new ReportListItemGroup
        {
          Name = "See overall analysis",
          Items = new ListCollectionView(new ObservableCollection<ReportListItem>
          {
            new ReportListItem(OnSummaryItemClick)
            {
              Icon = new ReportIconInfo("summary2n"),
              Title = "Summary",
              Subtitle = "Overall writing style assessment",
              OpensInNewWindow = true
            }
          })
        },
        new ReportListItemGroup
        {
          Name = "Run specific analyses",
          Items = new ListCollectionView(new ObservableCollection<ReportListItem>(GetReportItems()))
        }
      });
    }

    private IEnumerable<ReportListItem> GetReportItems()
    {
      // The menu item with id "summary2n" is dropped because the first group already shows it as
      // Summary. GroupBy keeps groups in the order their first item appears in the menu.
      return MainRibbonMenuUtil.GetDynMenuItems(PritenoSettings.Instance.IsEnterprise, false, false)
        .Where(x => x.id != "summary2n")
        .GroupBy(x => x.group)
        .Select(CreateListItemForReportGroup);
    }

    private ReportListItem CreateListItemForReportGroup(IGrouping<string, MainRibbonMenuDynItem> group)
    {
      var firstReport = group.First();
      // A group with several reports becomes an expandable entry with a null click handler and one
      // sub-item per report. For example, a "Core" group of three reports gives a "Core" entry
      // with three sub-items. A one-report group becomes a directly clickable entry carrying that
      // report's id.
      if (group.Count() > 1)
      {
        return new ReportListItem(null)
        {
          Icon = new ReportIconInfo(firstReport.id),
          Title = group.Key,
          Subtitle = GetSubtitleForReportGroup(group),
          SubItems = new ObservableCollection<ReportListSubItem>(group.Select(CreateListSubItemForReport))
        };
      }
      else
      {
        return new ReportListItem(OnReportItemClick)
        {
          Icon = new ReportIconInfo(firstReport.id),
          Title = group.Key,
          Subtitle = GetSubtitleForReportGroup(group),
          Description = firstReport.title,
          ReportId = firstReport.id,
          ShowRightIcon = false
        };
      }
    }

    private string GetSubtitleForReportGroup(IGrouping<string, MainRibbonMenuDynItem> group)
    {
      switch (group.Key)
      {
        case "Core":
          return "Check grammar and style";
        case "Repeats":
          return "Check repeated words and phrases";
        case "Structure":
          return "See patterns in lengths and structure";
        case "Readability":
          return "Fix hard-to-read paragraphs";
        case "Consistency":
          return "Check inconsistencies and acronyms";
        case "Fiction":
          return "Improve pacing, dialogue, and more";
        case "House":
          return "Follow your own Style Guide rules";
        case "Plagiarism":
          return "Identify possible plagiarism";
        default:
          // Unlisted group keys fall back to the group's first report title, so a new group still
          // gets a subtitle.
          return group.First().title;
      }
    }

    private ReportListSubItem CreateListSubItemForReport(MainRibbonMenuDynItem report)
    {
      return new ReportListSubItem(OnReportSubItemClick)
      {
        Title = report.name,
        Description = report.title,
        ReportId = report.id
      };
    }

    private void OnSummaryItemClick(ReportListItem item)
    {
      _summaryReportRunner.RunReport(SummaryReportKind.Realtime, ProductMetricsLocation.RealtimeSummaryPanel);
    }

    private void OnReportItemClick(ReportListItem item)
    {
      // The Title passed as the report name is the group key, because that is what
      // CreateListItemForReportGroup sets for a single-report entry.
      RunReportAsync(item.ReportId, item.Title);
    }

    private void OnReportSubItemClick(ReportListSubItem item)
    {
      // Here the Title is the report's own name, as set in CreateListSubItemForReport.
      RunReportAsync(item.ReportId, item.Title);
    }

    #region Button commands

    private void GoBack()
    {
      // Returning to realtime restarts realtime analysis. Otherwise the open report is closed,
      // which should take ReportManager back to None and the panel back to List.
      if (ReportManager.InitiatedFromRealtime)
      {
        TrackUIAction("Back to Realtime");
        _ = _editor.StartRealtimeAsync();
      }
      else
      {
        TrackUIAction("Back to All Reports");
        _ = ReportManager.CloseReportAsync();
      }
    }

    private void Refresh()
    {
      _ = ReportManager.RefreshReportAsync();
    }

    private bool CanRefresh()
    {
      switch (State)
      {
        case ReportsPanelState.Details:
        case ReportsPanelState.Error:
        case ReportsPanelState.DocumentEmpty:
          return true;
        default:
          return false;
      }
    }

    private void Close()
    {
      TrackUIAction("Close ReportSideBar");
      OnClose();
    }

    private void CloseMessage()
    {
      ShowMessage = false;
      // The setting is saved as well, and the constructor reads it, so the message stays hidden
      // for later panels.
      _settings.ShowReportsPanelMessage = false;
      _settings.Save();
    }

    #endregion Button commands

    private void UpdateState()
    {
      if (_editor.SupportsReports)
      {
        // Each ReportState maps to exactly one panel state. Any value not listed throws instead of
        // leaving a stale state shown.
        State = ReportManager.State switch
        {
          ReportState.None => ReportsPanelState.List,
          ReportState.Loading => ReportsPanelState.Loading,
          ReportState.Loaded => ReportsPanelState.Details,
          ReportState.DocumentEmpty => ReportsPanelState.DocumentEmpty,
          ReportState.Error => ReportsPanelState.Error,
          _ => throw new InvalidOperationException()
        };
        // CanRefresh reads State, so the command must be told to re-query after every state
        // change.
        RefreshCommand.RaiseCanExecuteChanged();
      }
      else
      {
        State = ReportsPanelState.NotSupported;
      }
    }

    private void ReportManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only these two ReportManager properties affect the panel. Other change notifications are
      // ignored.
      if (e.PropertyName == nameof(ReportManager.State))
      {
        UpdateState();
      }
      else if (e.PropertyName == nameof(ReportManager.InitiatedFromRealtime))
      {
        RaisePropertyChanged(nameof(GoBackCommandText));
      }
    }

    private void OnFeatureStateChanged(FeatureStateChangedMessage m)
    {
      // Only this toggle affects UseLegacyUI, so other feature changes raise nothing.
      if (m.FeatureName == "StoryEditingProduction")
      {
        RaisePropertyChanged(nameof(UseLegacyUI));
      }
    }

    #region Tracking

    /// <summary>
    /// Sends an event to Application Insights
    /// </summary>
    private void TrackUIAction(string eventName)
    {
      AppInsights.TrackEvent(ProductMetricsType.Command, eventName, ProductMetricsLocation.RealtimeSummaryPanel);
    }

    #endregion
  }

  #endregion
}
