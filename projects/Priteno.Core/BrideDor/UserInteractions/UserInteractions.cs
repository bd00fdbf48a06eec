using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Interop;
using BrideDor.Rephrase;
using BrideDor.Views.Controls;
using BrideDor.Views.PopupWindow;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;
using MelmeFen.Rephrase;
using MelmeFen.UserInteractions;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Tags;
using PRITENOTextObjectModel;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace BrideDor.UserInteractions
{
    /// <summary>
    /// What an editor's realtime check asks of the user (<see cref="IUserInteractions"/>): confirmations and messages as
    /// <see cref="ContentDialog"/>s owned by <see cref="GetDialogOwner"/>, the suggestions popup through
    /// <see cref="PopupWindow"/> (the subclass places it), the rephrase target, hiding popups. The desktop and Office
    /// editors derive from it.
    /// </summary>
    public abstract class UserInteractions : IUserInteractions
    {
        private readonly IOverlaidWindow _window;
        private bool _popupIsVisible;
        private volatile bool _popupWindowIsVisible;
        private IOfficeRange _rephraseTarget;
        private CancellationTokenSource _rephrasePopupCts;

        /// <param name="window">The editor's window.</param>
        /// <param name="getSelectionChangeTracking">Whether the editor's selection is tracked (kept for the subclasses' callers).</param>
        /// <param name="analysisContext">The editor's analysis.</param>
        protected UserInteractions(IOverlaidWindow window, Func<bool> getSelectionChangeTracking, IAnalysisContext analysisContext)
        {
            _window = window ?? throw new ArgumentNullException(nameof(window));
        }

        /// <summary>The suggestions popup's window (a <see cref="SuggestionsPopupWindow"/>, made the first time one shows).</summary>
        public IPopupWindow PopupWindow { get; set; }

        public IOfficeRange RephraseTarget
        {
            get => _rephraseTarget;
            private set
            {
                _rephraseTarget = value;
                RephraseTargetChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual bool ShowPopupWindow => false;

        public virtual bool AllowReportIncorrect => false;

        public virtual bool AllowViewReportForGoal => false;

        public bool IsMouseOverSuggestionsPopup => PopupWindow?.IsMouseOver == true;

        public event EventHandler RephraseTargetChanged;

        public event EventHandler<HidePopupEventArgs> HidingPopup;

        public void ConfirmWithUser(object message, string caption, Action<bool> onResponse, string primaryButtonText = null, string secondaryButtonText = null)
        {
            var dialog = new ContentDialog { Title = caption, Content = message, PrimaryButtonText = primaryButtonText ?? "OK", SecondaryButtonText = secondaryButtonText ?? "Cancel" };
            onResponse?.Invoke(ShowDialog(dialog));
        }

        public void ShowExclamation(string message, string caption)
        {
            ShowDialog(new ContentDialog { Title = caption, Content = message, PrimaryButtonText = "OK" });
        }

        public void ShowSuggestionsPopup(DocTagViewModel docTagViewModel, Point point = default)
        {
            if (PopupWindow == null)
            {
                PopupWindow = new SuggestionsPopupWindow();
                PopupWindow.IsVisibleChanged += OnPopupWindowIsVisibleChanged;
            }
            _popupIsVisible = true;
            ShowSuggestionsPopupCore(docTagViewModel, ToScreen(point), _window, PopupWindow);
        }

        /// <summary>
        /// Opens the rephrase popup (a <see cref="RephrasePopupWindow"/>) below the caret, called on the UI thread: it lists the API's
        /// answers for <paramref name="options"/> and puts the chosen one into <paramref name="targetRange"/> (marked as the text being
        /// rephrased, which the overlay highlights) or, with none, at the caret. Completes when the popup closes: on a choice, when the
        /// user closes it, on <paramref name="cancellationToken"/> or on <see cref="HidePopup"/>.
        /// </summary>
        public async Task ShowRephrasePopupAsync(IRange targetRange, RephraseOptionsBase options, CancellationToken cancellationToken)
        {
            _rephrasePopupCts?.Cancel();
            var cts = _rephrasePopupCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var (text, target, caret) = await _window.TextTaskRunner.InvokeAsync(() =>
            {
                RephraseTarget = targetRange == null ? null : CreateRephraseTargetRange(targetRange);
                return (targetRange?.Text, RephraseTarget, _window.GetCaretPosition());
            });

            var viewModel = new RephrasePopupViewModel(options, text, target, _window.TextEditor, _window.TextTaskRunner);
            var popup = new RephrasePopupWindow(viewModel, new Point(caret.Left, caret.Bottom));
            var closed = new TaskCompletionSource<bool>();
            popup.Closed += (s, e) => closed.TrySetResult(true);
            using (cts.Token.Register(() => closed.TrySetResult(false)))
            {
                popup.Show();
                _ = viewModel.LoadAsync();
                if (!await closed.Task)
                    popup.Close();
            }

            if (Interlocked.CompareExchange(ref _rephrasePopupCts, null, cts) == cts)
                RephraseTarget = null;
        }

        public bool PopupIsVisible() => _popupIsVisible;

        public virtual void HelpPopup(HelpPageViewModel help, System.Windows.Rect helpLocation)
        {
            HelpPopupWindow.Popup(help, helpLocation, null);
        }

        public virtual void HidePopup(HidePopupReason reason = HidePopupReason.Unknown)
        {
            HidingPopup?.Invoke(this, new HidePopupEventArgs(reason));
            _popupIsVisible = false;
            _rephrasePopupCts?.Cancel();
            PopupWindow?.Hide();
            if (RephraseTarget != null)
            {
                RephraseTarget = null;
            }
        }

        /// <summary>The client has no API to report a suggestion as wrong: the suggestion is ignored, on the editor's text thread.</summary>
        public void ReportIncorrectSuggestion(DocTagViewModel tag, bool moveNext)
        {
            tag.TextTaskRunner.BeginInvoke(() => tag.Ignore(moveNext));
        }

        public virtual void NotifyEditorLostFocus()
        {
        }

        protected abstract void ShowSuggestionsPopupCore(DocTagViewModel docTagViewModel, Point point, IOverlaidWindow window, IPopupWindow popup);

        protected abstract IOfficeRange CreateRephraseTargetRange(IRange range);

        /// <summary>The window that owns the dialogs; none by default.</summary>
        protected virtual nint GetDialogOwner() => IntPtr.Zero;

        /// <summary>The window the dialogs show over when they have no owner: the editor's.</summary>
        protected virtual nint GetDialogPlacementTarget() => _window.GetHwnd();

        /// <summary>
        /// A tag's click point, in the client coordinates of the window it was clicked in (the one under the mouse), on the screen;
        /// with no point (a tag opened from a list), the corner of the editor's window.
        /// </summary>
        private Point ToScreen(Point point)
        {
            var hwnd = (HWND)_window.GetHwnd();
            if (point != default && PInvoke.GetCursorPos(out var cursor))
            {
                hwnd = PInvoke.WindowFromPoint(cursor);
            }
            PInvoke.ClientToScreen(hwnd, ref point);
            return point;
        }

        /// <summary>
        /// The popup showed or hid itself (a click on it, losing the focus): <see cref="PopupIsVisible"/> follows it on the editor's
        /// text thread, after the work that a click on the popup queued there (which still sees the popup open).
        /// </summary>
        private void OnPopupWindowIsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            _popupWindowIsVisible = (bool)e.NewValue;
            _window.TextTaskRunner.BeginInvoke(() => _popupIsVisible = _popupWindowIsVisible);
        }

        private bool ShowDialog(ContentDialog dialog)
        {
            var owner = GetDialogOwner();
            new WindowInteropHelper(dialog).Owner = owner != IntPtr.Zero ? owner : GetDialogPlacementTarget();
            dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            return dialog.ShowDialog() == true;
        }
    }
}
