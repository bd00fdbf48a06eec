using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.StoryEdit;
using BrideDor.ViewModels.Realtime;
using CalnoVex;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.UserInteractions;
using MelmeFen.ViewModels.Interfaces;
using PRITENOTextObjectModel;
using SyvaVo;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace BrideDor.ViewModels
{
    /// <summary>The outcome of <see cref="AnalysisViewModelBase.Analyze"/>.</summary>
    public enum AnalysisResult
    {
        Success,
        OK = Success,
        Failure,
        TextIsEmpty,
        /// <summary>No one is signed in.</summary>
        NoAccessToken,
        /// <summary>The server refused the session (401): the user has to sign in again.</summary>
        Login,
        PleaseLogin = Login,
    }

    /// <summary>
    /// The analysis of one document: the realtime check (a <see cref="RealtimeGrammarChecker"/> over <see cref="RealtimeApi"/> for an
    /// <see cref="IEditorWrapper"/>, its tags in <see cref="TagCache"/>), the reports run on a selection, the writing style and
    /// document type they use, and the sidebar's state. The desktop app and the Office add-ins subclass it.
    /// </summary>
    public abstract class AnalysisViewModelBase : ViewModelBase, IAnalysisContext, IDocumentSettings, IDisposable
    {
        private readonly PritenoSettings _settings;
        private readonly IPritenoService _pritenoService;
        private readonly Action _forceRedraw;
        private readonly string _documentName;
        private RealtimeApi _realtimeApi;
        private RealtimeGrammarChecker _checker;
        private IEditorDirtyChecker _dirtyChecker;
        private WritingStyleShared _writingStyle;
        private DocumentTypeModel _documentType;
        private bool _selectionChangeTracking;
        private bool _isFeedbackHistoryOpen;

        protected AnalysisViewModelBase(PritenoSettings settings, IPritenoService pritenoService, Action forceRedraw,
            IOverlaidWindow window, bool canScrollIntoView, string documentName, string appName, bool adjustTagPositions,
            Func<AnalysisViewModelBase, IUserInteractions> userInteractionsFactory)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _pritenoService = pritenoService;
            _forceRedraw = forceRedraw;
            _documentName = documentName;
            AppName = appName;
            Window = window;
            _writingStyle = settings.WritingStyle;
            User = AuthenticationService.Current.User;
            Interactions = userInteractionsFactory?.Invoke(this);
            TagCache = CreateTagCache(canScrollIntoView, adjustTagPositions, User);
            TagCache.VisibleTagsUpdated += (s, e) => _forceRedraw?.Invoke();
            TagCache.StatsChanged += (s, e) => _ = GoalsVM.ToneGoal.UpdateAsync(TagCache.GetTextStats());
            RealtimeVM = new RealtimeViewModel(TagCache);
        }

        /// <summary>The editor program's name, or null when it is not known.</summary>
        public string AppName { get; }

        public IRealtimeApi RealtimeApi => _realtimeApi ??= new RealtimeApi(PwaApiFactory.TextApi());

        public IUserInteractions Interactions { get; }

        public IDocumentSettings DocumentSettings => this;

        public IUser User { get; }

        public ITaskRunner TextTaskRunner => Window?.TextTaskRunner;

        public IOverlaidWindow Window { get; }

        public bool AllowRephraseAndSparks => _settings.SparksOn && !IsEmail;

        public HighlightTagCache TagCache { get; }

        public RealtimeViewModel RealtimeVM { get; }

        public SidebarViewModel SidebarVM { get; } = new SidebarViewModel();

        public GoalsViewModel GoalsVM { get; } = new GoalsViewModel();

        /// <summary>The tags of the last report <see cref="Analyze"/> ran.</summary>
        public IReadOnlyList<ExternalTag> SdkTags { get; private set; }

        public abstract ApiLanguageEnum DefaultAnalysisLanguage { get; }

        protected abstract bool IsEmail { get; }

        public event EventHandler Changed;

        public event EventHandler DocumentTypeDataChanged;

        public event EventHandler<RequestViewReportEventArgs> RequestViewReport;

        public event EventHandler RequestClearAllHighlights;

        public event EventHandler RequestStartRealtime;

        public event EventHandler RequestRefreshReport;

        public event EventHandler<ReportHistoryItemInfo> OpenReportHistoryItemRequested;

        public event EventHandler RunCritiqueRequested;

        public WritingStyleShared WritingStyle
        {
            get => _writingStyle;
            set
            {
                if (Set(ref _writingStyle, value))
                    Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public DocumentTypeModel DocumentType
        {
            get => _documentType;
            set
            {
                if (Set(ref _documentType, value))
                {
                    Changed?.Invoke(this, EventArgs.Empty);
                    DocumentTypeDataChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        ApiStyleEnum IDocumentSettings.WritingStyle => (ApiStyleEnum)WritingStyle;

        long? IDocumentSettings.DocumentType => DocumentType?.Id;

        public bool RealtimeEnabled => _checker != null && !RealtimePaused;

        public bool RealtimePaused { get; private set; }

        public bool SelectionChangeTracking
        {
            get => _selectionChangeTracking;
            set => Set(ref _selectionChangeTracking, value);
        }

        /// <summary>Where the selection started, where its paragraph ended and where the document ended when the add-in last looked.</summary>
        public int SelectionStart { get; set; } = -1;

        public int CurrentParagraphEnd { get; set; } = -1;

        public int DocumentEnd { get; set; } = -1;

        public bool IsFeedbackHistoryOpen
        {
            get => _isFeedbackHistoryOpen;
            private set => Set(ref _isFeedbackHistoryOpen, value);
        }

        /// <summary>Whether the pane should open on the feedback history (the reports archive).</summary>
        public bool ShowReportsArchive { get; set; }

        public abstract void LoadDocumentTypeData(IDocument doc);

        public abstract void SaveDocumentTypeData(IDocument doc);

        protected virtual HighlightTagCache CreateTagCache(bool canScrollIntoView, bool canGetDistanceBetweenRangeEndpoints, IUser user)
        {
            return new HighlightTagCache(canScrollIntoView, canGetDistanceBetweenRangeEndpoints, this);
        }

        protected abstract IEditorDirtyChecker CreateEditorDirtyChecker(IOverlaidWindow window);

        /// <summary>
        /// Starts checking the document of <paramref name="wrapper"/> as the user types. False when no one is signed in.
        /// </summary>
        public Task<bool> StartRealtimeChecking(IEditorWrapper wrapper)
        {
            if (!AuthenticationService.Current.IsSignedIn)
            {
                Messenger.Default.Send(new LoginRequestedMessage());
                return Task.FromResult(false);
            }

            StopRealtimeChecking();
            _dirtyChecker = CreateEditorDirtyChecker(Window);
            _checker = new RealtimeGrammarChecker(wrapper, _documentName, TagCache, RealtimeApi);
            RealtimeVM.Attach(_checker);
            RealtimePaused = false;
            _checker.Start();
            RaisePropertyChanged(nameof(RealtimeEnabled));
            return Task.FromResult(true);
        }

        public void PauseRealtimeChecking()
        {
            if (_checker == null)
                return;
            _checker.Pause();
            RealtimePaused = true;
            RaisePropertyChanged(nameof(RealtimeEnabled));
        }

        public void ResumeRealtimeChecking()
        {
            if (_checker == null || !RealtimePaused)
                return;
            RealtimePaused = false;
            _checker.Start();
            RaisePropertyChanged(nameof(RealtimeEnabled));
        }

        public void StopRealtimeChecking()
        {
            if (_checker == null)
                return;
            RealtimeVM.Attach(null);
            _checker.Stop();
            _checker.Dispose();
            _checker = null;
            _dirtyChecker = null;
            RealtimePaused = false;
            TagCache.Clear();
            RaisePropertyChanged(nameof(RealtimeEnabled));
        }

        /// <summary>
        /// Runs <paramref name="reports"/> on the text of <paramref name="selection"/>; the tags are in <see cref="SdkTags"/>.
        /// </summary>
        public async Task<AnalysisResult> Analyze(IProgress progress, ISelectionWrapper selection, CancellationToken ct,
            List<string> reports, bool initiatedFromRealtime, bool showProgress)
        {
            if (!AuthenticationService.Current.IsSignedIn)
                return AnalysisResult.NoAccessToken;

            using (var text = selection.GetText(showProgress ? progress : null, ct))
            {
                if (string.IsNullOrWhiteSpace(text?.Text))
                    return AnalysisResult.TextIsEmpty;

                var request = new TextAnalysisRequest
                {
                    Text = text.Text,
                    Reports = string.Join(",", reports),
                    Style = WritingStyle.ToString(),
                    DocumentType = DocumentType?.Id,
                    Language = (text.PredominantLanguage ?? DefaultAnalysisLanguage).ToString(),
                };

                try
                {
                    var response = await PwaApiFactory.TextApi().PostAsync(request);
                    ct.ThrowIfCancellationRequested();
                    SdkTags = response?.Tags ?? new List<ExternalTag>();
                    SidebarVM.ReportTitle = string.Join(", ", reports);
                    return AnalysisResult.Success;
                }
                catch (ApiException e) when (e.ErrorCode == 401)
                {
                    AuthenticationService.Current.Session.IsInvalid = true;
                    Messenger.Default.Send(new LoginRequestedMessage());
                    return AnalysisResult.Login;
                }
                catch (Exception e) when (!(e is OperationCanceledException))
                {
                    _ = GlobalExceptionHandler.LogError(e);
                    _pritenoService?.OnError?.Invoke(e.Message);
                    return AnalysisResult.Failure;
                }
            }
        }

        public void OpenFeedbackHistory() => IsFeedbackHistoryOpen = true;

        public void CloseFeedbackHistory() => IsFeedbackHistoryOpen = false;

        public void OpenReportHistoryItem(ReportHistoryItemInfo item)
        {
            IsFeedbackHistoryOpen = true;
            OpenReportHistoryItemRequested?.Invoke(this, item);
        }

        public void Dispose()
        {
            StopRealtimeChecking();
            _realtimeApi?.Dispose();
            Cleanup();
        }
    }
}
