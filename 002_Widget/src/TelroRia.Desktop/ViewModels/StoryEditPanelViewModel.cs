/*
 * Drives the story-editing side panel. It shows a filtered menu of report entries, plus five
 * sub-views that take the menu's place: the feedback archive, a fake-door page, an intro page, a
 * docked stored report and a critique launcher. Menu clicks either open one of those sub-views or
 * hand the work to a SummaryReportRunner, which opens a report window. A ReportHistoryItemLoader
 * raises events that dock a loaded report or return to the archive. ShowMenu is true only while
 * every sub-view is cleared, so each sub-view setter raises its change. Feature-toggle messages
 * from the messenger re-run the list filters.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.ApplicationInsights.DataContracts;
using PRITENO.UI;
using BrideDor;
using BrideDor.Messages;
using BrideDor.Resources;
using BrideDor.StoryEdit;
using BrideDor.ViewModels;
using BrideDor.ViewModels.SummaryReport;
using CalnoVex;
using ApplicationInsights = CalnoVex.AppInsights;
using MelmeFen.Utils;
using AutomationCommon;

namespace ZallaFen.ViewModels
{
    public class StoryEditPanelViewModel : ViewModelBase
    {
        private readonly IAttachedEditor _editor;
        private readonly Window _parentWindow;
        private readonly SummaryReportRunner _summaryReportRunner;
        private readonly ReportHistoryItemLoader _historyItemLoader;
        /// <summary>
        /// Both singletons are read once here and used for the panel's lifetime; the settings
        /// object is also written back by CloseMessage.
        /// </summary>
        private readonly PwaSettings _settings = PwaSettings.Instance;
        private readonly FeatureToggleManager _featureToggleManager = FeatureToggleManager.Instance;

        private ListCollectionView _groups;
        /// <summary>
        /// Kept apart from _groups so OnFeatureStateChanged can refresh just the "Get feedback"
        /// item view.
        /// </summary>
        private ReportListItemGroup _groupGenerate;
        private bool _showMessage;
        private bool _isReportsArchiveOpen;
        private FakeDoorViewModel _fakeDoorViewModel;
        private StoryEditIntroViewModel _introViewModel;
        private StoredReportViewModel _dockedReport;
        private CritiqueLauncherViewModel _critiqueLauncherViewModel;

        public StoryEditPanelViewModel(IAttachedEditor editor, Window parentWindow)
        {
            _editor = editor ?? throw new ArgumentNullException(nameof(editor));
            _parentWindow = parentWindow ?? throw new ArgumentNullException(nameof(parentWindow));
            // The runner and the loader belong to this panel and are disposed in Cleanup.
            _summaryReportRunner = new SummaryReportRunner(_editor, _parentWindow);
            _historyItemLoader = new ReportHistoryItemLoader(_parentWindow);
            _historyItemLoader.ReportDocked += OnReportDocked;
            _historyItemLoader.BackRequested += HistoryItemLoader_BackRequested;
            InitializeGroups();
            // The flag starts from the persisted setting, so a message closed once through
            // CloseMessage stays hidden when a new panel is built.
            ShowMessage = _settings.ShowStoryEditPanelMessage;
            CloseCommand = new RelayCommand(Close);
            CloseMessageCommand = new RelayCommand(CloseMessage);
            // MvvmLight's ViewModelBase unregisters this recipient in base.Cleanup, which Cleanup
            // reaches last.
            MessengerInstance.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
        }

        public ICollectionView Groups => _groups;

        public bool ShowMessage
        {
            get => _showMessage;
            private set => Set(ref _showMessage, value);
        }

        public bool IsReportsArchiveOpen
        {
            get => _isReportsArchiveOpen;
            private set
            {
                // Skips no-op writes so neither ShowMenu nor the bindings are notified when
                // nothing changed.
                if (_isReportsArchiveOpen == value)
                {
                    return;
                }
                _isReportsArchiveOpen = value;
                // ShowMenu depends on this flag, so its change is raised alongside the property's
                // own.
                RaisePropertyChanged(nameof(ShowMenu));
                RaisePropertyChanged(nameof(IsReportsArchiveOpen));
            }
        }

        public FakeDoorViewModel FakeDoorViewModel
        {
            get => _fakeDoorViewModel;
            private set
            {
                if (Equals(_fakeDoorViewModel, value))
                {
                    return;
                }
                // The old model is read before the field is overwritten so
                // OnFakeDoorViewModelChanged can clean it up once it is replaced.
                var oldValue = FakeDoorViewModel;
                _fakeDoorViewModel = value;
                RaisePropertyChanged(nameof(ShowMenu));
                var newValue = FakeDoorViewModel;
                OnFakeDoorViewModelChanged(oldValue, newValue);
                RaisePropertyChanged(nameof(FakeDoorViewModel));
            }
        }

        private void OnFakeDoorViewModelChanged(FakeDoorViewModel oldValue, FakeDoorViewModel newValue)
        {
            // Only the model being dropped is cleaned up; the null check covers the first
            // assignment, when there was nothing before.
            oldValue?.Cleanup();
        }

        public StoryEditIntroViewModel IntroViewModel
        {
            get => _introViewModel;
            private set
            {
                if (Equals(_introViewModel, value))
                {
                    return;
                }
                var oldValue = IntroViewModel;
                _introViewModel = value;
                RaisePropertyChanged(nameof(ShowMenu));
                var newValue = IntroViewModel;
                OnIntroViewModelChanged(oldValue, newValue);
                RaisePropertyChanged(nameof(IntroViewModel));
            }
        }

        private void OnIntroViewModelChanged(StoryEditIntroViewModel oldValue, StoryEditIntroViewModel newValue)
        {
            oldValue?.Cleanup();
        }

        public StoredReportViewModel DockedReport
        {
            get => _dockedReport;
            private set
            {
                if (Equals(_dockedReport, value))
                {
                    return;
                }
                _dockedReport = value;
                RaisePropertyChanged(nameof(ShowMenu));
                RaisePropertyChanged(nameof(DockedReport));
            }
        }

        public CritiqueLauncherViewModel CritiqueLauncherViewModel
        {
            get => _critiqueLauncherViewModel;
            private set
            {
                if (Equals(_critiqueLauncherViewModel, value))
                {
                    return;
                }
                var oldValue = CritiqueLauncherViewModel;
                _critiqueLauncherViewModel = value;
                RaisePropertyChanged(nameof(ShowMenu));
                var newValue = CritiqueLauncherViewModel;
                OnCritiqueLauncherViewModelChanged(oldValue, newValue);
                RaisePropertyChanged(nameof(CritiqueLauncherViewModel));
            }
        }

        private void OnCritiqueLauncherViewModelChanged(CritiqueLauncherViewModel oldValue, CritiqueLauncherViewModel newValue)
        {
            oldValue?.Cleanup();
        }

        /// <summary>
        /// For example, with the archive closed and all four models null this is true; docking a
        /// report through OnReportDocked makes it false until GoBack or OnShow clears it again.
        /// </summary>
        public bool ShowMenu => !IsReportsArchiveOpen
                                && FakeDoorViewModel == null
                                && IntroViewModel == null
                                && DockedReport == null
                                && CritiqueLauncherViewModel == null;

        public RelayCommand CloseCommand { get; }
        public RelayCommand CloseMessageCommand { get; }

        /// <summary>
        /// The other sub-views are cleared before the archive is opened, so the archive is the only
        /// one left; BackRequested from the loader also lands here.
        /// </summary>
        public void OpenFeedbackHistory()
        {
            FakeDoorViewModel = null;
            IntroViewModel = null;
            DockedReport = null;
            CritiqueLauncherViewModel = null;
            IsReportsArchiveOpen = true;
        }

        /// <summary>
        /// Resets every sub-view, so afterwards ShowMenu is true and the menu is visible again.
        /// </summary>
        public void GoBack()
        {
            IsReportsArchiveOpen = false;
            FakeDoorViewModel = null;
            IntroViewModel = null;
            DockedReport = null;
            CritiqueLauncherViewModel = null;
        }

        public void OpenReportHistoryItem(ReportHistoryItemInfo item)
        {
            _historyItemLoader.LoadReport(item);
        }

        /// <summary>
        /// Passes only the kind and location on; the runner reuses an already open window of the
        /// same kind.
        /// </summary>
        public void RunReport(SummaryReportKind kind, string id, ProductMetricsLocation location)
        {
            _summaryReportRunner.RunReport(kind, location);
        }

        public override void Cleanup()
        {
            // Sub-views are cleared first so their Cleanup runs, and the runner's Dispose then
            // closes any report windows still open.
            IsReportsArchiveOpen = false;
            FakeDoorViewModel = null;
            IntroViewModel = null;
            DockedReport = null;
            CritiqueLauncherViewModel = null;
            _summaryReportRunner.Dispose();
            _historyItemLoader.Dispose();
            base.Cleanup();
        }

        /// <summary>
        /// Each time the panel is shown it starts from the menu, whatever sub-view was open when it
        /// was last hidden.
        /// </summary>
        internal void OnShow()
        {
            IsReportsArchiveOpen = false;
            FakeDoorViewModel = null;
            IntroViewModel = null;
            DockedReport = null;
            CritiqueLauncherViewModel = null;
        }

        internal void OnClose()
        {
            // Reached through CloseCommand after the close action has been tracked.
            _editor.StartRealtimeAsync();
        }

        private void InitializeGroups()
        {
            var source = new ObservableCollection<ReportListItemGroup>();
            // The assignment inside Add keeps a reference to this group for later refreshes.
            source.Add(_groupGenerate = new ReportListItemGroup
            {
                Name = "Get feedback",
                Items = new ListCollectionView(new ObservableCollection<ReportListItem>
                {
                    new ReportListItem(OnChapterCritiqueItemClick, ShouldShowCritique)
                    {
                        // Each item gets a click handler and a visibility predicate;
                        // GenerateGroupFilter reads the predicate's result through
                        // ShouldBeVisible.
                        Icon = new SymbolIconInfo(Symbol.People_Review),
                        Title = "Chapter Critique",
                        Subtitle = "Single chapter feedback",
                        OpensInNewWindow = true,
                    },
                    new ReportListItem(OnManuscriptAnalysisItemClick, ShouldShowManuscriptAnalysis)
                    {
                        Icon = new SymbolIconInfo(Symbol.Book_Settings),
                        Title = AppStrings.ManuscriptAnalysisName,
                        Subtitle = AppStrings.ManuscriptAnalysisDescription,
                        Label = "Soon",
                        ShowRightIcon = false,
                    },
                    new ReportListItem(OnReaderImpressionItemClick, ShouldShowReaderImpression)
                    {
                        Icon = new SymbolIconInfo(Symbol.Person_Feedback),
                        Title = AppStrings.ReaderImpressionName,
                        Subtitle = AppStrings.ReaderImpressionDescription,
                        ShowRightIcon = false,
                    },
                })
                {
                    // Only this group's items are filtered; the "Review feedback" group has no
                    // filter, so Feedback History is always listed.
                    Filter = GenerateGroupFilter,
                },
            });
            source.Add(new ReportListItemGroup
            {
                Name = "Review feedback",
                Items = new ListCollectionView(new ObservableCollection<ReportListItem>
                {
                    new ReportListItem(OnReportsArchiveClick, null)
                    {
                        Icon = new SymbolIconInfo(Symbol.Library),
                        Title = "Feedback History",
                        Subtitle = "Your previous feedback",
                        IsNotificationDotEnabled = true,
                    },
                }),
            });
            // Hides any group whose filtered item view is empty. For example, with CritiqueAI off,
            // StoryEditingHiddenFakeDoors on and DevFeaturesWip off, all three "Get feedback"
            // items are filtered out, so that whole group disappears.
            _groups = new ListCollectionView(source)
            {
                Filter = x => ((x as ReportListItemGroup)?.Items?.IsEmpty == false),
            };
        }

        private bool GenerateGroupFilter(object obj)
        {
            // Objects that are not ReportListItem pass the filter; report items pass only when
            // ShouldBeVisible is true.
            return !(obj is ReportListItem item) || item.ShouldBeVisible;
        }

        private bool ShouldShowCritique(ReportListItem item)
        {
            return _featureToggleManager.IsFeatureEnabled("CritiqueAI");
        }

        private bool ShouldShowManuscriptAnalysis(ReportListItem item)
        {
            // Visible unless hidden fake doors are on without DevFeaturesWip: hidden=off gives
            // true, hidden=on with Wip=on gives true, hidden=on with Wip=off gives false.
            return !_featureToggleManager.IsFeatureEnabled("StoryEditingHiddenFakeDoors")
                   || _featureToggleManager.IsFeatureEnabled("DevFeaturesWip");
        }

        private bool ShouldShowReaderImpression(ReportListItem item)
        {
            // Always false, so the Reader Impression entry is always filtered out of the group.
            return false;
        }

        private async void OnChapterCritiqueItemClick(ReportListItem item)
        {
            // The document checks run only under DevFeaturesWip; without it, the click runs the
            // critique straight away.
            if (_featureToggleManager.IsFeatureEnabled("DevFeaturesWip"))
            {
                // The text is read through the editor's TextTaskRunner, and the code resumes on
                // the UI context before it sets view-model properties.
                var documentText = await _editor
                    .TextTaskRunner
                    .InvokeAsync(() => _editor.TextEditor.DocumentText)
                    .WithUIContext();

                if (StringEx.IsNullOrWhiteSpaceEx(documentText))
                {
                    // No Dismissed handler is attached in this mode, so dismissing the NoText
                    // launcher starts nothing.
                    CritiqueLauncherViewModel = new CritiqueLauncherViewModel(CritiqueLauncherMode.NoText);
                    return;
                }

                if (StoryEditHelper.IsTooLongForCritique(documentText))
                {
                    // In Long mode, dismissing the launcher goes to
                    // CritiqueLauncherViewModel_Dismissed, which decides what to run from the
                    // user's choice.
                    CritiqueLauncherViewModel = new CritiqueLauncherViewModel(CritiqueLauncherMode.Long);
                    CritiqueLauncherViewModel.Dismissed += CritiqueLauncherViewModel_Dismissed;
                    return;
                }
            }

            RunCritique(ProductMetricsLocation.AddInStoryEditing);
        }

        private void CritiqueLauncherViewModel_Dismissed(object sender, EventArgs e)
        {
            // Results other than the two cases below fall through the switch and do nothing.
            var result = ((CritiqueLauncherViewModel)sender).Result;
            switch (result)
            {
                case CritiqueLauncherResult.RunAnyway:
                    RunCritique(ProductMetricsLocation.CTAGetCritiqueRunAnyway);
                    break;

                case CritiqueLauncherResult.RunManuscriptAnalysis:
                    RunManuscriptAnalysis();
                    break;
            }
        }

        private void OnManuscriptAnalysisItemClick(ReportListItem item)
        {
            RunManuscriptAnalysis();
        }

        private void OnReaderImpressionItemClick(ReportListItem item)
        {
            // Opening a fake door replaces any previous one; the setter cleans up the old model.
            FakeDoorViewModel = new ReaderImpressionFakeDoorViewModel();
        }

        private void OnReportsArchiveClick(ReportListItem item)
        {
            TrackUIAction("Open Reports Archive");
            IsReportsArchiveOpen = true;
        }

        private void RunCritique(ProductMetricsLocation location)
        {
            _summaryReportRunner.RunReport(SummaryReportKind.Critique, location);
        }

        private void RunManuscriptAnalysis()
        {
            // DevFeaturesWip picks the intro view, which is given the editor; without it, only a
            // fake-door page is shown.
            if (_featureToggleManager.IsFeatureEnabled("DevFeaturesWip"))
            {
                IntroViewModel = new ManuscriptAnalysisIntroViewModel(_editor, false);
            }
            else
            {
                FakeDoorViewModel = new ManuscriptAnalysisFakeDoorViewModel();
            }
        }

        private void Close()
        {
            TrackUIAction("Close Story Editing Popup");
            OnClose();
        }

        private void CloseMessage()
        {
            // The flag is hidden at once and also saved, so the next panel starts with it off.
            ShowMessage = false;
            _settings.ShowStoryEditPanelMessage = false;
            _settings.Save();
        }

        private void OnFeatureStateChanged(FeatureStateChangedMessage m)
        {
            // A CritiqueAI change can empty or refill the "Get feedback" group, so both its item
            // view and the outer group view are re-filtered.
            if (m.FeatureName == "CritiqueAI")
            {
                _groupGenerate?.Items.Refresh();
                Groups?.Refresh();
            }
            else if (m.FeatureName == "StoryEditingHiddenFakeDoors" ||
                     m.FeatureName == "DevFeaturesWip")
            {
                // The other two toggles affect only the Manuscript Analysis item, so only the item
                // view is refreshed.
                _groupGenerate?.Items.Refresh();
            }
        }

        private void OnReportDocked(object sender, EventArgs e)
        {
            // The loader's current report becomes the docked sub-view, which hides the menu.
            DockedReport = _historyItemLoader.Report;
        }

        private void HistoryItemLoader_BackRequested(object sender, EventArgs e)
        {
            OpenFeedbackHistory();
        }

        private void TrackUIAction(string eventName)
        {
            // Every UI action from this panel is recorded under the AddInStoryEditing location.
            ApplicationInsights.TrackEvent(ProductMetricsType.UI, eventName, ProductMetricsLocation.AddInStoryEditing);
        }
    }
}
