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
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.UserInteractions;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.ViewModels.Tags;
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
    /// It is the parent of the tags in its cache: a tag's accept, ignore and "disable rule" reach the checker's cache through it.
    /// </summary>
    public abstract class AnalysisViewModelBase : ViewModelBase, IAnalysisContext, IDocumentSettings, IDocTagParent, IDisposable
    {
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
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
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
            TagCache.TagAdded += (s, tag) =>
            {
                tag.ParentViewModel = this;
                tag.Opened += OnTagOpened;
            };
            TagCache.StatsChanged += (s, e) => { if (PritenoConfig.IsOutlook) _ = GoalsVM.ToneGoal.UpdateAsync(TagCache.GetTextStats()); };
            RealtimeVM = new RealtimeViewModel(TagCache);
            StartRealtimeCommand = new RelayCommand(() => RequestStartRealtime?.Invoke(this, EventArgs.Empty), () => RequestStartRealtime != null && _checker == null);
            ClearAllHighlightsCommand = new RelayCommand(() => RequestClearAllHighlights?.Invoke(this, EventArgs.Empty), () => RequestClearAllHighlights != null);
            RefreshReportCommand = new RelayCommand(() => RequestRefreshReport?.Invoke(this, EventArgs.Empty),
                () => RequestRefreshReport != null && _checker == null && !string.IsNullOrEmpty(SidebarVM.ReportTitle));
            ViewReportCommand = new RelayCommand<string>(report => RequestViewReport?.Invoke(this, new RequestViewReportEventArgs(report)),
                report => !string.IsNullOrEmpty(report) && Interactions.AllowViewReportForGoal);
        }

        /// <summary>The editor program's name, or null when it is not known.</summary>
        public string AppName { get; }

        public IRealtimeApi RealtimeApi => _realtimeApi ??= new RealtimeApi(PwaApiFactory.TextApi());

        public IUserInteractions Interactions { get; }

        public IDocumentSettings DocumentSettings => this;

        public IUser User { get; }

        public ITaskRunner TextTaskRunner => Window?.TextTaskRunner;

        public IOverlaidWindow Window { get; }

        /// <summary>Rephrase and Spark are allowed in every editor, messages included: each has its own switch in the settings.</summary>
        public bool AllowRephraseAndSparks => true;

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

        /// <summary>
        /// The sidebar's requests to the editor's host, each offered where the host handles it: start realtime while it is off,
        /// clear the highlights, run the listed report again, and run a suggestion's report (its name the parameter; where the
        /// interactions allow it).
        /// </summary>
        public RelayCommand StartRealtimeCommand { get; }

        public RelayCommand ClearAllHighlightsCommand { get; }

        public RelayCommand RefreshReportCommand { get; }

        public RelayCommand<string> ViewReportCommand { get; }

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

        /// <summary>Whether the pane is on the feedback history (the reports archive): Word then only refreshes its list.</summary>
        public bool ShowReportsArchive => IsFeedbackHistoryOpen;

        public abstract void LoadDocumentTypeData(IDocument doc);

        public abstract void SaveDocumentTypeData(IDocument doc);

        protected virtual HighlightTagCache CreateTagCache(bool canScrollIntoView, bool canGetDistanceBetweenRangeEndpoints, IUser user)
        {
            return new HighlightTagCache(canScrollIntoView, canGetDistanceBetweenRangeEndpoints, this);
        }

        protected abstract IEditorDirtyChecker CreateEditorDirtyChecker(IOverlaidWindow window);

        /// <summary>
        /// Starts checking the document of <paramref name="wrapper"/> as the user types. False when no one is signed in.
        /// The checker starts the wrapper on the wrapper's text thread (its <see cref="IEditorWrapper.TextTaskRunner"/>), inline where it has none.
        /// </summary>
        public async Task<bool> StartRealtimeChecking(IEditorWrapper wrapper)
        {
            if (!AuthenticationService.Current.IsSignedIn)
            {
                Messenger.Default.Send(new LoginRequestedMessage());
                return false;
            }

            StopRealtimeChecking();
            _dirtyChecker = CreateEditorDirtyChecker(Window);
            _checker = new RealtimeGrammarChecker(wrapper, _documentName, TagCache, RealtimeApi);
            RealtimeVM.Attach(_checker);
            RealtimePaused = false;
            var checker = _checker;
            if (wrapper.TextTaskRunner == null)
                checker.Start();
            else
                await wrapper.TextTaskRunner.InvokeAsync(checker.Start);
            RaisePropertyChanged(nameof(RealtimeEnabled));
            return true;
        }

        /// <summary>
        /// The selection moved (on the editor's text thread): the underlines are redrawn at once when the text at
        /// <paramref name="selection"/> changed since the last move (the checker made when realtime checking started answers).
        /// </summary>
        public void RedrawIfDirty(IOfficeRange selection)
        {
            if (_dirtyChecker?.IsDirty(selection) == true)
                _forceRedraw?.Invoke();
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
        /// Runs <paramref name="reports"/> on the text of <paramref name="selection"/>; the tags are in <see cref="SdkTags"/> and in <see cref="TagCache"/>.
        /// </summary>
        public async Task<AnalysisResult> Analyze(IProgress progress, ISelectionWrapper selection, CancellationToken ct,
            List<string> reports, bool initiatedFromRealtime, bool showProgress)
        {
            if (!AuthenticationService.Current.IsSignedIn)
                return AnalysisResult.NoAccessToken;

            // the text is read and disposed on the text's thread (the desktop's automation thread; the caller's own in Office), inline where there is none
            Func<MelmeFen.TextPositionMaps.ITextPositionMap> getText = () => selection.GetText(showProgress ? progress : null, ct);
            var text = TextTaskRunner == null ? getText() : await TextTaskRunner.InvokeAsync(getText);
            try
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
                    var tags = SdkTags.Select(t => (IExtendedDocTag)MelmeFen.Realtime.RealtimeApi.ToTag(t, text.Text)).ToArray();
                    await ApplyReportTagsAsync(new WholeDocumentRange(text, selection), tags, text.Text, ct);
                    return AnalysisResult.Success;
                }
                catch (ApiException e) when (e.ErrorCode == 401)
                {
                    AuthenticationService.Current.Session.IsInvalid = true;
                    return AnalysisResult.Login;
                }
                catch (Exception e) when (!(e is OperationCanceledException))
                {
                    _ = GlobalExceptionHandler.LogError(e);
                    _pritenoService?.OnError?.Invoke(e.Message);
                    return AnalysisResult.Failure;
                }
            }
            finally
            {
                if (TextTaskRunner == null)
                    text?.Dispose();
                else
                    TextTaskRunner.BeginInvoke(() => text?.Dispose());
            }
        }

        /// <summary>
        /// Puts a report's tags over the whole checked text (<paramref name="block"/>) into <see cref="TagCache"/> in place of the
        /// ones it held, on the text's thread: the overlay underlines them and the panes list them.
        /// </summary>
        protected virtual async Task ApplyReportTagsAsync(IDocumentRange block, IExtendedDocTag[] tags, string text, CancellationToken ct)
        {
            if (TextTaskRunner != null)
                await TextTaskRunner.SwitchTo();
            TagCache.Clear();
            await TagCache.ApplyHighlightsAsync(block, tags, text, false, null, t => { }, RealtimeApi, realtime: false, ct: ct);
        }

        public virtual void OpenFeedbackHistory() => IsFeedbackHistoryOpen = true;

        public void CloseFeedbackHistory() => IsFeedbackHistoryOpen = false;

        public void OpenReportHistoryItem(ReportHistoryItemInfo item)
        {
            IsFeedbackHistoryOpen = true;
            OpenReportHistoryItemRequested?.Invoke(this, item);
        }

        /// <summary>Asks the add-in to run a critique (the feedback history's button).</summary>
        public void RunCritique() => RunCritiqueRequested?.Invoke(this, EventArgs.Empty);

        bool IDocTagParent.IsRealtime => _checker != null;

        /// <summary>An accepted tag's tag is dropped from the checker's cache, so the cache does not serve it again.</summary>
        void IDocTagParent.ApplySuggestion(DocTagViewModel tag, DocTagSuggestionViewModel suggestion, bool moveNext, bool popupOpen)
        {
            _checker?.RemoveFromCache(tag.Tag);
            OpenNext(moveNext ? GetNextItem(tag, x => x.ShouldBeVisible()) : null, popupOpen);
        }

        /// <summary>An ignored tag's tag is dropped from the checker's cache.</summary>
        void IDocTagParent.Ignore(DocTagViewModel tag, bool moveNext, bool popupOpen)
        {
            _checker?.RemoveFromCache(tag.Tag);
            OpenNext(moveNext ? GetNextItem(tag, x => x.ShouldBeVisible()) : null, popupOpen);
        }

        /// <summary>
        /// Hides the tags of the disabled rule on the same text (what the checker's cache holds as similar: the same category,
        /// subcategory and text) and drops them from the checker's cache.
        /// </summary>
        void IDocTagParent.DisableRule(DocTagViewModel tag, bool moveNext, bool confirm, bool popupOpen)
        {
            bool IsSimilar(DocTagViewModel x) => x.Category == tag.Category && x.Subcategory == tag.Subcategory &&
                string.Equals(x.Text, tag.Text, StringComparison.OrdinalIgnoreCase);

            var next = moveNext ? GetNextItem(tag, x => !IsSimilar(x) && x.ShouldBeVisible()) : null;
            foreach (var similar in TagCache.GetCurrentRanges().Where(IsSimilar))
            {
                similar.Range?.UnMark();
                TagCache.Remove(similar);
            }
            _checker?.RemoveSimilarFromCache(tag.Tag);
            OpenNext(next, popupOpen);
        }

        public DocTagViewModel GetNextItem(DocTagViewModel tag, Func<DocTagViewModel, bool> predicate)
        {
            return TagCache.GetCurrentRanges().SkipWhile(x => x != tag).Skip(1).FirstOrDefault(predicate);
        }

        private static void OpenNext(DocTagViewModel next, bool popupOpen)
        {
            next?.Open(new DocTagViewModelOpenOptions { OpenPopup = popupOpen });
        }

        // A tag opened with its popup (the next one after an "… & next" taken in the popup) shows the suggestions popup for it,
        // queued on the UI thread: after the popup hides itself from the click that moved on.
        private void OnTagOpened(object sender, DocTagViewModelOpenedEventArgs e)
        {
            if (e.OpenPopup)
                TaskRunner.Instance.BeginInvoke(() => Interactions.ShowSuggestionsPopup((DocTagViewModel)sender), true);
        }

        public void Dispose()
        {
            StopRealtimeChecking();
            _realtimeApi?.Dispose();
            Cleanup();
        }
    }
}
