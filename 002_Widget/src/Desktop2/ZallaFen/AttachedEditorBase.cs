/*
 * Links a text editor inside another application's window, reached through UI Automation, to the
 * analysis view model, the highlight overlay, the sidebar window and the rephrase and Spark
 * managers. The constructor subscribes to focus changes, the parent window's close event, feature
 * messages and settings changes. A subclass calls InitializeUI to build the view model and
 * overlay. The realtime, reports and story edit operations take _stateLock and move work between
 * the foreground thread and the automation thread (TextTaskRunner). Focus changes flow through
 * OnFocusChanged into Activated/Deactivated and UpdateUI, which hides or restores the UI. Disposal
 * runs once, whether it is called directly, started by the parent window closing or started by the
 * editor being found dead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Windows;
using MelmeFen.Realtime;
using AutomationCommon;
using MelmeFen.Utils;
using UIAutomationClient;
using GalaSoft.MvvmLight;
using UIAText;
using BrideDor.ViewModels;
using BrideDor.PritenoService;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using MelmeFen.UserInteractions;
using System.Runtime.InteropServices;
using System.Diagnostics;
using GalaSoft.MvvmLight.Messaging;
using BrideDor.Spark;
using CalnoVex;
using ZallaFen.Views;
using BrideDor;
using TelroRia.SDK.Model;
using PRITENOTextObjectModel;
using MelmeFen.Highlights;
using MelmeFen.HighlightsOverlay;
using MelmeFen;
using MelmeFen.Dpi;
using BrideDor.Rephrase;
using Windows.Win32;
using Windows.Win32.Foundation;
using PRITENOTextObjectModel.TomValues;
using BrideDor.Utils;
using System.Security;
using System.Windows.Controls;
using BrideDor.StoryEdit;
using BrideDor.Messages;
using System.Windows.Automation;
using System.IO;
using ZallaFen.Reports;
using ZallaFen.SmartTemplate;
using System.Threading;
using System.Windows.Interop;
using static Windows.Win32.PInvoke;
using Windows.Win32.UI.HiDpi;
using System.Windows.Forms;
using static UIAText.NativeUIAExtensions;

namespace ZallaFen
{
    public abstract class AttachedEditorBase : ObservableObject, IAttachedEditor, IOverlaidWindow, IDisposable, IAsyncDisposable, BrideDor.IDocumentProvider
    {
        #region Fields

        /// <summary>
        /// The event id registered on the parent window in the constructor and matched in
        /// OnParentWindowAutomationEvent to detect that the window closed.
        /// </summary>
        private const int WindowClosedEventId = 20017;

        private readonly FocusTracker _focusTracker;
        /// <summary>
        /// Null until the first focus decision. CachedHasFocus reads null as false, while UpdateUI
        /// reads it as true, so the UI stays shown before any focus check.
        /// </summary>
        private bool? _cachedHasFocus;
        private AnalysisViewModel _vm;
        private HighlightOverlay _overlay;
        private SidebarWindow _sidebarWindow;
        /// <summary>
        /// Set when focus leaves, so that regaining focus reopens the sidebar only if it was
        /// visible then. It is cleared once restored.
        /// </summary>
        private UIState _savedUIState;
        private Rectangle _bounds;
        /// <summary>
        /// Serializes changes to realtime, panel and disposal state. The same lock instance is
        /// handed to ReportManager in the constructor.
        /// </summary>
        private readonly AsyncLock _stateLock = new();
        private RephraseManager _rephraseManager;
        private ISparkContinueManager _sparkContinueManager;
        private bool _isRealtimePanelOpen;
        private bool _isReportsPanelOpen;
        private bool _isStoryEditPanelOpen;
        private bool _isDisposed;

        #endregion Fields

        #region Properties

        public abstract IAutomationTextEditor TextEditor { get; }

        protected UIAEventListener ParentWindowEventListener { get; } = new();

        public AutomationCommon.EditorInfo EditorInfo { get; }
        public AttachedEditorManager Manager { get; }

        public bool CachedHasFocus => _cachedHasFocus ?? false;
        public AnalysisViewModel AnalysisVM => _vm;
        public ITaskRunner TextTaskRunner => AutomationThread.Current;

        public Rectangle Bounds
        {
            get => _bounds;
            // Raises PropertyChanged only when the rectangle actually differs.
            protected set
            {
                if (_bounds == value)
                    return;
                _bounds = value;
                RaisePropertyChanged(nameof(Bounds));
            }
        }

        public string DisplayName
        {
            get
            {
                // Reading names through UI Automation can throw once the window is gone, so the
                // exception message becomes the display text instead of propagating.
                try
                {
                    return $"'{EditorElementName}' in '{ParentWindow.CurrentName}'";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }

        public abstract bool SupportsVisibleWindow { get; }
        public abstract bool SupportsHighlights { get; }
        public abstract HighlightPlacement HighlightPlacement { get; }
        public abstract bool SupportsInlineAssistant { get; }
        public abstract bool SupportsRephraseOnDemand { get; }
        public abstract bool SupportsSparkContinue { get; }
        public abstract bool SupportsMultiParaSelection { get; }
        public abstract bool SupportsReports { get; }

        /// <summary>
        /// False when neither the sidebar nor the view model exists yet.
        /// </summary>
        public bool HasOpenPopups => _sidebarWindow?.IsVisible == true || _vm?.Interactions.PopupIsVisible() == true;

        public bool IsRealtimePanelOpen
        {
            get => _isRealtimePanelOpen;
            private set
            {
                if (_isRealtimePanelOpen == value)
                    return;
                _isRealtimePanelOpen = value;
                RaisePropertyChanged(nameof(IsRealtimePanelOpen));
            }
        }

        public bool IsReportsPanelOpen
        {
            get => _isReportsPanelOpen;
            private set
            {
                if (_isReportsPanelOpen == value)
                    return;
                _isReportsPanelOpen = value;
                RaisePropertyChanged(nameof(IsReportsPanelOpen));
            }
        }

        public bool IsStoryEditPanelOpen
        {
            get => _isStoryEditPanelOpen;
            private set
            {
                if (_isStoryEditPanelOpen == value)
                    return;
                _isStoryEditPanelOpen = value;
                RaisePropertyChanged(nameof(IsStoryEditPanelOpen));
            }
        }

        public bool IsFeedbackHistoryOpen => _sidebarWindow?.IsFeedbackHistoryOpen == true;

        public ReportManager ReportManager { get; }

        public bool IsDisposed
        {
            get => _isDisposed;
            // Also raises IgnoreEvents because that property depends on this flag. Both
            // notifications fire only on the single false-to-true transition made in DisposeAsync.
            private set
            {
                if (_isDisposed == value)
                    return;
                _isDisposed = value;
                RaisePropertyChanged(nameof(IgnoreEvents));
                RaisePropertyChanged(nameof(IsDisposed));
            }
        }

        #endregion Properties

        #region Events

        public event EventHandler Activated;
        public event EventHandler Deactivated;
        public event EventHandler Disposed;

        #region Implementation of IOverlaidWindow
        IWindow IOverlaidWindow.Window => Window;
        ITextEditor IOverlaidWindow.TextEditor => TextEditor;
        bool IOverlaidWindow.CanGetRangeEndpoints => Application.CanGetDistanceBetweenRangeEndpoints;

        bool IOverlaidWindow.HavePointersChanged()
        {
            return false;
        }
        #endregion
        #endregion Events

        #region Ctor, Finalize, Dispose

        /// <summary>
        /// A null uia, editorInfo, manager or focusTracker throws ArgumentNullException; parentHwnd
        /// is taken as given. The close handler is registered for the parent element only, with a
        /// cache request that fetches no element.
        /// </summary>
        protected AttachedEditorBase(IUIAutomation6 uia, nint parentHwnd, AutomationCommon.EditorInfo editorInfo, FocusTracker focusTracker, AttachedEditorManager manager)
        {
            UIA = uia ?? throw new ArgumentNullException("uia");
            ParentHwnd = parentHwnd;
            EditorInfo = editorInfo ?? throw new ArgumentNullException("editorInfo");
            Manager = manager ?? throw new ArgumentNullException("manager");
            // Resolved once from the handle and reused for names, the document title and the
            // close-event registration.
            ParentWindow = UIA.ElementFromHandle(ParentHwnd);
            ReportManager = new ReportManager(this, _stateLock);

            _focusTracker = focusTracker ?? throw new ArgumentNullException("focusTracker");
            _focusTracker.FocusChanged += OnFocusChanged;

            ParentWindowEventListener.AutomationEvent += OnParentWindowAutomationEvent;
            UIA.AddAutomationEventHandler(
                WindowClosedEventId, ParentWindow, UIAutomationClient.TreeScope.TreeScope_Element, UIA.CreateCacheRequestWithElementModeNone(), ParentWindowEventListener);

            // These two subscriptions, and the focus subscription, are removed again in
            // DisposeAsyncCore.
            Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
            PwaSettings.Instance.PropertyChanged += OnSettingsChanged;
        }

        protected abstract bool IsInitialized { get; }
        protected abstract bool SupportsBoundingRectangles { get; }
        protected abstract bool IsEditorAlive { get; }
        internal abstract bool IsSelectionRephrasable { get; }

        /// <summary>
        /// Event handlers bail out until the subclass reports it is initialized and from the moment
        /// disposal begins.
        /// </summary>
        protected bool IgnoreEvents => !IsInitialized || IsDisposed;

        internal bool IsPwaEnabled => Manager.IsPwaEnabled;

        protected IUIAutomation6 UIA { get; }
        public nint ParentHwnd { get; }
        protected IUIAutomationElement ParentWindow { get; }
        protected abstract IApplication Application { get; }
        protected abstract IWindow Window { get; }
        protected abstract string EditorElementName { get; }
        protected RephraseManager RephraseManager => _rephraseManager;
        protected ISparkContinueManager SparkContinueManager => _sparkContinueManager;
        internal Window HighlightWindow => _overlay?.HighlightWindow;
        internal Window SidebarWindow => _sidebarWindow;
        internal HighlightOverlay Overlay => _overlay;

        /// <summary>
        /// Blocks while the window's dispatcher checks, at Send priority, whether any window it
        /// owns is active. A null window yields false.
        /// </summary>
        private static bool HasActiveOwnedWindow(Window window)
        {
            return window?.Dispatcher.Invoke(() => window.OwnedWindows.Cast<Window>().Any(x => x.IsActive), DispatcherPriority.Send) == true;
        }

        #endregion Ctor, Finalize, Dispose

        #region Public methods

        /// <summary>
        /// The order is: check disposal and the PWA state, move to the foreground thread, cancel
        /// any running report, then start realtime checking under the state lock. The result tells
        /// whether realtime checking is running afterwards.
        /// </summary>
        public async Task<bool> StartRealtimeAsync()
        {
            ThrowIfDisposed();
            VerifyPwaEnabled();

            await ThreadSwitcher.ResumeForeground();
            ReportManager.CancelRunningReport();

            using (await _stateLock.LockAsync())
            {
                return await StartRealtimeChecking();
            }
        }

        public async Task StopRealtimeAsync()
        {
            ThrowIfDisposed();
            VerifyPwaEnabled();

            using (await _stateLock.LockAsync())
            {
                await StopRealtimeChecking(true, SidebarMode.Reports);
            }
        }

        /// <summary>
        /// The result is the new state: false after stopping, otherwise the result of the start
        /// attempt.
        /// </summary>
        public async Task<bool> ToggleRealtimeAsync()
        {
            ThrowIfDisposed();
            VerifyPwaEnabled();

            await ThreadSwitcher.ResumeForeground();
            ReportManager.CancelRunningReport();

            using (await _stateLock.LockAsync())
            {
                if (_vm?.RealtimeEnabled == true)
                {
                    await StopRealtimeChecking(true, SidebarMode.Reports);
                    return false;
                }
                else
                {
                    return await StartRealtimeChecking();
                }
            }
        }

        public async Task ShowRealtimePanelAsync()
        {
            // The sidebar is shown only if realtime checking started, and only after the state
            // lock has been released again.
            if (await StartRealtimeAsync())
            {
                ShowSidebar(SidebarMode.Realtime);
            }
        }

        public void CloseRealtimePanel()
        {
            // HideIfInMode leaves the sidebar alone when it shows another panel, so closing one
            // panel cannot hide a different one.
            _sidebarWindow?.HideIfInMode(SidebarMode.Realtime);
        }

        public async Task ShowReportsPanelAsync(bool stopRealtime = false)
        {
            VerifyPwaEnabled();
            ReportManager.CancelRunningReport();

            using (await _stateLock.LockAsync())
            {
                // With stopRealtime, realtime checking stops without hiding the sidebar, the mode
                // moves to Reports, and the rephrase toolbar and popups are dismissed before the
                // Reports panel is shown.
                if (stopRealtime)
                {
                    await StopRealtimeChecking(closeSidebar: false, SidebarMode.Reports);

                    _rephraseManager?.CloseRephraseToolbar();
                    _vm?.Interactions.HidePopup(HidePopupReason.User);
                }
                ShowSidebar(SidebarMode.Reports);
            }
        }

        public void CloseReportsPanel()
        {
            _sidebarWindow?.HideIfInMode(SidebarMode.Reports);
        }

        public async Task ShowStoryEditPanelAsync(ReportHistoryItemInfo report = null)
        {
            VerifyPwaEnabled();
            ReportManager.CancelRunningReport();

            using (await _stateLock.LockAsync())
            {
                // Any open report is closed and realtime checking stopped before the sidebar
                // switches to StoryEdit.
                await ReportManager.CloseReportAsyncImpl(true);
                await StopRealtimeChecking(closeSidebar: false, SidebarMode.StoryEdit);

                _rephraseManager?.CloseRephraseToolbar();
                _vm?.Interactions.HidePopup(HidePopupReason.User);
                
                ShowSidebar(SidebarMode.StoryEdit);

                if (report != null)
                {
                    // ShowSidebar has just created or reused the window, so _sidebarWindow is not
                    // null here.
                    _sidebarWindow.OpenReportHistoryItem(report);
                }
            }
        }

        public void CloseStoryEditPanel()
        {
            _sidebarWindow?.HideIfInMode(SidebarMode.StoryEdit);
        }

        public Task BlockAsync(TimeSpan? duration = null)
        {
            return Manager.BlockAsync(this, duration);
        }

        public void HidePopupsOnScroll()
        {
            _rephraseManager?.CloseRephraseToolbarOnScroll();
        }

        /// <summary>
        /// The editor's selection moved: a rephrasable selection gets the rephrase toolbar once it rests, the realtime panel
        /// scrolls to the edit the selection is on, and the underlines are redrawn at once when the text at the selection changed.
        /// </summary>
        protected void OnSelectionChanged()
        {
            // Queued to the automation thread. IgnoreEvents is checked inside the queued work
            // because disposal may start between queuing and running.
            TextTaskRunner.BeginInvoke(() =>
            {
                if (IgnoreEvents)
                    return;
                _rephraseManager?.HandleSelectionChange(IsSelectionRephrasable ? GetSelection() : null);
                _vm?.RaiseSelectionChanged();
                var selection = _vm?.RealtimeEnabled == true ? GetSelection() : null;
                // The wrapper created around the selection is disposed right after the redraw
                // check.
                if (selection != null)
                    using (var range = MelmeFen.WordHighlights.RangeWrapper.Create(selection, string.Empty))
                        _vm.RedrawIfDirty(range);
            });
        }

        #endregion Public methods

        #region Implementation of IEditorInstance

        public nint GetHwnd()
        {
            return ParentHwnd;
        }

        public PointF GetScale()
        {
            // The same factor is used for both axes, taken from the screen that holds the parent
            // window.
            var screen = Screen.FromHandle((IntPtr)GetHwnd());
            var scaleF = DpiContext.Singleton().GetDpiScaleForScreen(screen);
            return new PointF(scaleF, scaleF);
        }

        public DPI_AWARENESS_CONTEXT GetDpiAwarenessContext()
        {
            return PInvoke.GetWindowDpiAwarenessContext(new(ParentHwnd));
        }

        public abstract void SetOverlayPosition(nint overlayHwnd);

        public abstract IRange GetRangeForAnalysis();
        public abstract Rectangle GetCaretPosition();
        public abstract (int, int) GetVisibleScreenLimitsAsDocPosition();

        #endregion

        #region Implementation of IActionDispatcherSource

        public DocumentMetadataRequest GetDocumentMetadata()
        {
            // Must run on the automation thread; GetDocumentAsync switches there before calling
            // this.
            TextTaskRunner.VerifyAccess();
            return new DocumentMetadataRequest
            {
                DocumentName = GetDocumentName(),
                AppName = this.EditorInfo.Name
            };
        }
        #endregion

        /// <summary>
        /// Takes the part of the parent window title before the last " - " and strips its
        /// extension. For example, "Notes.txt - Editor" finds " - " at index 9 and gives
        /// "Notes.txt", then "Notes". A blank title, or any exception while reading it, yields
        /// null. A match at index 0 leaves the whole title in use.
        /// </summary>
        private string GetDocumentName()
        {
            try
            {
                var parentName = this.ParentWindow.CurrentName;
                if (string.IsNullOrWhiteSpace(parentName))
                    return null;
                var suffixStart = parentName.LastIndexOf(" - ");
                if (suffixStart > 0)
                    return GetFileName(parentName.Substring(0, suffixStart));
                return GetFileName(parentName);
            }
            catch { } // no big deal
            return null;
        }

        /// <summary>
        /// If Path.GetFileNameWithoutExtension throws on the given text, the text is returned
        /// unchanged.
        /// </summary>
        private static string GetFileName(string s)
        {
            try
            {
                return System.IO.Path.GetFileNameWithoutExtension(s);
            }
            catch
            {
                return s; // ignore, no big deal.
            }
        }

        #region Implementation of IDocumentProvider

        async Task<DocumentInfo> BrideDor.IDocumentProvider.GetDocumentAsync()
        {
            // Reading the text and the metadata both need the automation thread. The word count is
            // taken from the same text snapshot.
            await ThreadSwitcher.SwitchTo(TextTaskRunner);
            var text = this.TextEditor.DocumentText;
            var metadata = GetDocumentMetadata();
            return new DocumentInfo(text, (MelmeFen.Realtime.ApiClasses.ApiStyleEnum)AnalysisVM.WritingStyle, AnalysisVM.DocumentType?.Id, AppSettings.Instance.WritingLanguage.ApiLanguage, metadata, text.GetWordCount());
        }
        #endregion

        public async ValueTask DisposeAsync()
        {
            // IsDisposed is set first, so repeat calls return at once and IgnoreEvents turns true
            // before any teardown step.
            if (IsDisposed)
                return;
            IsDisposed = true;

            try
            {
                ParentWindowEventListener.AutomationEvent -= OnParentWindowAutomationEvent;
                // Teardown continues on the automation thread. A failure in DisposeAsyncCore is
                // logged and UIA is still disposed.
                await ThreadSwitcher.SwitchTo(TextTaskRunner);
                try
                {
                    await DisposeAsyncCore();
                }
                catch (Exception ex)
                {
                    GlobalExceptionHandler.LogError(ex, null, null);
                }
                UIA?.Dispose();
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex, null, null);
            }
            finally
            {
                // Disposed is raised even when teardown threw.
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unsubscribes first, then cancels any running report and takes the state lock. The
        /// sidebar is closed on TaskRunner.Instance. Next, the report manager is disposed and
        /// realtime checking stopped. The Spark manager, the rephrase manager and the overlay are
        /// disposed together on TaskRunner.Instance. The view model, which those managers and the
        /// overlay were built from, is disposed last.
        /// </summary>
        protected virtual async ValueTask DisposeAsyncCore()
        {
            PwaSettings.Instance.PropertyChanged -= OnSettingsChanged;

            Messenger.Default.Unregister(this);
            if (_focusTracker != null)
            {
                _focusTracker.FocusChanged -= OnFocusChanged;
            }

            ReportManager.CancelRunningReport();

            using (await _stateLock.LockAsync())
            {
                await TaskRunner.Instance.InvokeAsync(() =>
                {
                    _sidebarWindow?.Close();
                    _sidebarWindow = null;
                });

                await ReportManager.DisposeAsync();
                // _sidebarWindow is already null here, so this only stops the view model's
                // realtime checking.
                await StopRealtimeChecking(true, SidebarMode.Reports);

                await TaskRunner.Instance.InvokeAsync(() =>
                {
                    _sparkContinueManager?.Dispose();
                    _sparkContinueManager = null;
                    _rephraseManager?.Dispose();
                    _rephraseManager = null;
                    _overlay?.Dispose();
                    _overlay = null;
                });

                _vm?.Dispose();
                _vm = null;
            }
        }

        /// <summary>
        /// Must run before any realtime start, which reads _vm without a null check. The view
        /// model's redraw callback goes to the overlay's debounced redraw. The overlay is created
        /// only when bounding rectangles are supported, and the rephrase manager needs that
        /// overlay. The Spark manager waits until the highlight window exists. UpdateUI then
        /// applies the current focus state.
        /// </summary>
        protected void InitializeUI()
        {
            var document = GetDocument();
            _vm = new AnalysisViewModel(
                PwaSettings.Instance, new PwaService(), () =>
                {
                    _overlay?.ForceRedrawDebounced();
                }, this, true, document.FullName, vm => new DesktopUserInteractions(this, () => vm.SelectionChangeTracking, vm),
                this.EditorInfo, AppSettings.Instance);

            _vm.RequestViewReport += OnRequestViewReport;

            if (SupportsBoundingRectangles)
            {
                _overlay = new HighlightOverlay(this, _vm.TagCache, GetDocument().FullName, _vm.Interactions);
                if (SupportsRephraseOnDemand)
                {
                    _rephraseManager = new RephraseManager(this, _vm, _overlay);
                }
                _overlay.RunOnHighlightWindowCreated(() => { EnsureSparkContinueManager(); });
            }
            UpdateUI();
        }

        private void OnRequestViewReport(object sender, RequestViewReportEventArgs e)
        {
            // ReportNames is a comma-separated list, so "A,B" runs reports "A" and "B".
            ReportManager.RunReportAsync(e.ReportNames.Split(','), string.Empty, true, CancellationToken.None);
        }

        /// <summary>
        /// Returns false if disposal has begun and true at once if checking already runs. Otherwise
        /// it closes any open report, switches an existing sidebar to Realtime and creates the
        /// editor wrapper on the automation thread. If the view model refuses to start, the wrapper
        /// is disposed on that same thread.
        /// </summary>
        protected async Task<bool> StartRealtimeChecking()
        {
            await ThreadSwitcher.ResumeForeground();
            if (IsDisposed)
            {
                return false;
            }
            if (_vm.RealtimeEnabled)
            {
                return true;
            }

            await ReportManager.CloseReportAsyncImpl(true);
            if (_sidebarWindow != null)
                _sidebarWindow.Mode = SidebarMode.Realtime;

            IEditorWrapper docWrapper = await AutomationThread.Current.InvokeAsync(() => CreateEditorWrapper(_vm));
            if (!await _vm.StartRealtimeChecking(docWrapper))
            {
                await AutomationThread.Current.InvokeAsync(() => docWrapper.Dispose());
                return false;
            }

            _vm.SelectionChangeTracking = true;
            if (SupportsBoundingRectangles)
            {
                // The overlay exists whenever SupportsBoundingRectangles is true, because
                // InitializeUI created it under the same condition.
                _overlay.RunOnHighlightWindowCreated(() => UpdateUI());
            }

            // The null, null arguments bind to the bool? overload, which then queries focus from
            // the editor itself.
            await AutomationThread.Current.InvokeAsync(() => OnFocusChanged(null, null));

            return true;
        }

        private void ShowSidebar(SidebarMode mode)
        {
            // The sidebar is created lazily and owned by the highlight window, which is null when
            // there is no overlay. Both handlers keep the three Is…PanelOpen flags in step with
            // the window.
            if (_sidebarWindow == null)
            {
                _sidebarWindow = new SidebarWindow(this, mode)
                {
                    DataContext = _vm,
                    Owner = this.HighlightWindow,
                };
                _sidebarWindow.ModeChanged += SidebarWindow_ModeChanged;
                _sidebarWindow.IsVisibleChanged += SidebarWindow_IsVisibleChanged;
            }
            else
            {
                _sidebarWindow.Mode = mode;
            }

            // OnOpening runs before Show, for a new window and for a reused one.
            _sidebarWindow.OnOpening();
            _sidebarWindow.Show();
        }

        private void SidebarWindow_ModeChanged(object sender, EventArgs e)
        {
            OnSidebarWindowStateChanged();
        }

        private void SidebarWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnSidebarWindowStateChanged();
        }

        private void OnSidebarWindowStateChanged()
        {
            // At most one flag can be true. All three are false when the sidebar is absent or
            // hidden.
            var sw = _sidebarWindow;
            IsRealtimePanelOpen = sw != null && sw.Mode == SidebarMode.Realtime && sw.IsVisible;
            IsReportsPanelOpen = sw != null && sw.Mode == SidebarMode.Reports && sw.IsVisible;
            IsStoryEditPanelOpen = sw != null && sw.Mode == SidebarMode.StoryEdit && sw.IsVisible;
        }

        /// <summary>
        /// The sidebar is hidden only when closeSidebar is set and it shows the realtime panel. Its
        /// mode is switched to sidebarMode in every case, so it never stays on Realtime after
        /// checking stops. The view model stops on the automation thread.
        /// </summary>
        protected internal async Task StopRealtimeChecking(bool closeSidebar, SidebarMode sidebarMode = SidebarMode.Reports)
        {
            await ThreadSwitcher.ResumeForeground();
            if (_sidebarWindow != null)
            {
                if (closeSidebar && _sidebarWindow.Mode == SidebarMode.Realtime)
                {
                    _sidebarWindow.Hide();
                }
                _sidebarWindow.Mode = sidebarMode;
            }
            await this.TextTaskRunner.InvokeAsync(() =>
            {
                _vm?.StopRealtimeChecking();
            });
        }

        protected abstract IEditorWrapper CreateEditorWrapper(AnalysisViewModel vm);
        protected abstract ISparkContinueManager CreateSparkContinueManager();

        /// <summary>
        /// Focus is forced to false when an earlier handler already marked the event handled, which
        /// the other overload does when its editor takes focus. It is also forced to false when
        /// focus went to a different process. The exception is a WebView2 process hosted by this
        /// process, which stays null and is resolved by querying the editor.
        /// </summary>
        private void OnFocusChanged(object sender, FocusChangedEventArgs e)
        {
            bool? isFocused = null;
            if (e.Handled)
            {
                isFocused = false;
            }
            else if (e.Process != null && e.Process.Id != EditorInfo.Process.Id)
            {
                // WebView2 content hosted by this process is left to the regular focus check.
                if (e.Process.Id != _focusTracker.OwnProcessId || !e.Process.OriginalProcess.Name.Equals("msedgewebview2", StringComparison.OrdinalIgnoreCase))
                {
                    isFocused = false;
                }
            }
            OnFocusChanged(isFocused, e);
        }

        [LogAndIgnoreException]
        protected internal void OnFocusChanged(bool? isFocused = null, FocusChangedEventArgs args = null)
        {
            if (IgnoreEvents)
                return;
            var isAlive = true;
            try
            {
                if (!IsEditorAlive)
                {
                    isAlive = false;
                    return;
                }

                if (isFocused == null)
                {
                    try
                    {
                        isFocused = TextEditor.IsFocused || (_sidebarWindow?.CachedIsActive ?? false) || HasActiveOwnedWindow(_sidebarWindow);
                        if (isFocused.GetValueOrDefault() && args != null)
                            args.Handled = true;
                    }
                    catch (COMException ex) when (ComHelper.IsElementNotAvailableException(ex))
                    {
                        isAlive = false;
                        return;
                    }
                }

                // Only transitions act. A cached null followed by false counts as one, so the
                // first decision always applies its state.
                if (_cachedHasFocus != isFocused)
                {
                    // isFocused is not null here: it was either passed in or just queried.
                    _cachedHasFocus = isFocused.Value;

                    if (isFocused.Value)
                    {
                        this.TextEditor.OnActivated();
                        OnActivated();
                    }
                    else
                    {
                        this.TextEditor.OnDeactivated();
                        OnDeactivated();
                    }

                    // UpdateUI touches windows, so it is queued to TaskRunner.Instance and not run
                    // on the current thread.
                    TaskRunner.Instance.BeginInvoke(() =>
                    {
                        UpdateUI();
                    });
                }
            }
            finally
            {
                if (!isAlive)
                {
                    this.DisposeAsync();
                }
            }
        }

        protected virtual void OnActivated()
        {
            this.Activated?.Invoke(this, EventArgs.Empty);
            // Runs on every activation, after the Activated handlers.
            UserDataHelper.BeginRefresh();
        }

        protected virtual void OnDeactivated()
        {
            this.Deactivated?.Invoke(this, EventArgs.Empty);
        }

        protected void RedrawHighlights()
        {
            _overlay?.ForceRedraw();
        }

        protected void RedrawHighlightsDebounced()
        {
            _overlay?.ForceRedrawDebounced();
        }

        protected void SetWindowPosition(nint hwnd, Rectangle rect)
        {
            WindowsApi.ResizeWindow(hwnd, rect);
            if (SystemInformation.MonitorCount > 1)
            {
                WindowsApi.ResizeWindow(hwnd, rect);
            }
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void OnParentWindowClosed()
        {
            // Needs to be dispatched as we're currently running on the COM notification thread
            AutomationThread.Current.BeginInvoke(() => DisposeAsync());
        }

        private void OnParentWindowAutomationEvent(IUIAutomationElement sender, int eventId)
        {
            // This runs on the COM notification thread. Events are ignored before initialization
            // and after disposal starts, and only the close id is acted on.
            if (IgnoreEvents)
                return;

            if (eventId == WindowClosedEventId)
            {
                OnParentWindowClosed();
            }
        }

        #region Spark

        private void EnsureSparkContinueManager()
        {
            // No manager is created after disposal, when the editor does not support Spark
            // continue, or while the feature is off. ??= keeps an existing manager.
            if (IsDisposed || !SupportsSparkContinue || !SparkContinueManagerBase.IsFeatureEnabled)
                return;
            this._sparkContinueManager ??= CreateSparkContinueManager();
        }

        private void OnSparkContinueIsEnabledChanged()
        {
            if (SparkContinueManagerBase.IsFeatureEnabled)
            {
                // Creation waits until the highlight window exists. Without an overlay, no manager
                // is created here.
                _overlay?.RunOnHighlightWindowCreated(EnsureSparkContinueManager);
            }
            else
            {
                _sparkContinueManager?.Dispose();
                _sparkContinueManager = null;
            }
        }
        #endregion

        private void UpdateUI()
        {
            // A null focus state counts as focused. Regaining focus reopens the sidebar only if
            // the saved state says it was open, then shows the overlay again.
            if (_cachedHasFocus ?? true)
            {
                if (_savedUIState != null)
                {
                    if (_savedUIState.IsSidebarOpen)
                    {
                        _sidebarWindow?.Show();
                    }
                    _savedUIState = null;
                }
                _overlay?.UnHide();
            }
            else
            {
                // On focus loss, sidebar visibility is saved before the sidebar, overlay and popup
                // are hidden, so the restore path can tell what to reopen.
                _savedUIState = new()
                {
                    IsSidebarOpen = _sidebarWindow?.IsVisible ?? false,
                };

                _sidebarWindow?.Hide();
                _overlay?.Hide();
                _vm?.Interactions?.HidePopup(HidePopupReason.Focus);
            }
        }

        private void OnFeatureStateChanged(BrideDor.Messages.FeatureStateChangedMessage m)
        {
            // The Spark manager is created or disposed only when this feature's state changes.
            if (m.FeatureName == "ExtendedRephrasingOnDemand")
            {
                OnSparkContinueIsEnabledChanged();
            }
        }

        private void OnSettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPwaSettings.SparksOn))
            {
                // Dispatched asynchronously to avoid re-entrancy.
                TaskRunner.Instance.BeginInvoke(OnSparkContinueIsEnabledChanged);
            }
        }

        internal abstract IRange GetSelection();
        internal abstract IRange CloneSelection(IRange selection, bool track);
        internal abstract void ClearSelection(IRange selection);

        public abstract IDocument GetDocument();

        public abstract bool TryGetCaretPosition(out Rectangle rect);

        private void VerifyPwaEnabled()
        {
            Manager.VerifyPwaEnabled();
        }

        void IDisposable.Dispose()
        {
            // Fire and forget
            DisposeAsync();
        }

        /// <summary>
        /// Holds what UpdateUI restores when focus returns; for now that is only the sidebar's
        /// visibility.
        /// </summary>
        private class UIState
        {
            public bool IsSidebarOpen { get; set; }
        }
    }
}
