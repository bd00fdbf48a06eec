using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using BrideDor.ViewModels;
using BrideDor.Views.PopupWindow;
using CalnoVex;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Rephrase;
using MelmeFen.UserInteractions;
using MelmeFen.Utils;
using PRITENOTextObjectModel;

namespace BrideDor.Rephrase
{
    /// <summary>
    /// Rephrase on demand for one editor: opens the rephrase popup (<see cref="MelmeFen.UserInteractions.IUserInteractions.ShowRephrasePopupAsync"/>)
    /// on a selection, and closes it when the user clicks the overlay, scrolls or leaves. A rephrasable selection that rests
    /// gets the toolbar (<see cref="RephraseToolbarWindow"/>, one button by the selection) that opens the popup.
    /// </summary>
    public class RephraseManager : IDisposable
    {
        private const int ShowToolbarDelay = 500;

        private readonly AnalysisViewModelBase _vm;
        private readonly Debouncer _selectionDebouncer = new Debouncer();
        private IRange _restingSelection;
        private Action _closeToolbar;
        private Action _stopWatchingOverlay;
        private CancellationTokenSource _popupCts;
        private bool _isDisposed;

        /// <summary>For a desktop editor.</summary>
        public RephraseManager(IOverlaidWindow window, AnalysisViewModelBase vm, HighlightOverlayBase overlay)
            : this(vm, overlay)
        {
            if (window == null)
                throw new ArgumentNullException(nameof(window));
        }

        /// <summary>For an Office application.</summary>
        public RephraseManager(IApplication application, AnalysisViewModelBase vm, HighlightOverlayBase overlay, IMouseListenerFactory mouseListenerFactory = null)
            : this(vm, overlay)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            // Scrolling Word's text hides the popups (HidePopup with Scroll): the toolbar goes with them.
            vm.Interactions.HidingPopup += (s, e) =>
            {
                if (e.Reason == HidePopupReason.Scroll)
                    CloseRephraseToolbarOnScroll();
            };
        }

        private RephraseManager(AnalysisViewModelBase vm, HighlightOverlayBase overlay)
        {
            _vm = vm ?? throw new ArgumentNullException(nameof(vm));
            if (overlay != null)
                WatchOverlay(overlay);
        }

        /// <summary>Rephrase is on in the settings.</summary>
        public bool IsEnabled => !_isDisposed && PritenoSettings.Instance.RephraseOn;

        /// <summary>Opens the rephrase popup on <paramref name="selection"/>; the popup owns the range from here on.</summary>
        public async Task ShowRephrasePopupAsync(IRange selection, CancellationToken cancellationToken = default)
        {
            if (selection == null)
                throw new ArgumentNullException(nameof(selection));

            if (!IsEnabled || _vm.Interactions == null)
            {
                selection.Dispose();
                return;
            }

            CloseRephraseToolbar();
            var cts = _popupCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            using (var options = new RephraseOptions
            {
                AnalysisContext = _vm,
                Selection = selection,
                Model = PritenoSettings.Instance.LastUsedRephraseModel,
            })
            {
                await _vm.Interactions.ShowRephrasePopupAsync(selection, options, cts.Token);
            }
        }

        /// <summary>
        /// The editor's selection moved (called on the editor's text thread; <paramref name="rephrasableSelection"/> is null when it
        /// can't be rephrased): the toolbar closes, and shows by the selection once the selection has rested for a moment.
        /// </summary>
        public void HandleSelectionChange(IRange rephrasableSelection)
        {
            CloseRephraseToolbar();
            if (!IsEnabled)
            {
                rephrasableSelection?.Dispose();
                rephrasableSelection = null;
            }
            Interlocked.Exchange(ref _restingSelection, rephrasableSelection)?.Dispose();
            if (rephrasableSelection == null)
                return;

            _selectionDebouncer.Debounce(ShowToolbarDelay, _ => _vm.TextTaskRunner.BeginInvoke(() =>
            {
                var selection = Interlocked.Exchange(ref _restingSelection, null);
                if (selection == null)
                    return;
                var caret = _vm.Window.GetCaretPosition();
                TaskRunner.Instance.BeginInvoke(() => ShowToolbar(selection, new Point(caret.Right, caret.Bottom)));
            }));
        }

        public void CloseRephraseToolbar()
        {
            Interlocked.Exchange(ref _closeToolbar, null)?.Invoke();
            var cts = Interlocked.Exchange(ref _popupCts, null);
            if (cts == null)
                return;

            cts.Cancel();
            cts.Dispose();
        }

        public void CloseRephraseToolbarOnScroll()
        {
            CloseRephraseToolbar();
        }

        public void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            _selectionDebouncer.Dispose();
            var restingSelection = Interlocked.Exchange(ref _restingSelection, null);
            restingSelection?.TaskRunner.BeginInvoke(restingSelection.Dispose);
            _stopWatchingOverlay?.Invoke();
            CloseRephraseToolbar();
        }

        // On the UI thread: the toolbar by the selection; its button opens the popup on the selection, which is released otherwise.
        private void ShowToolbar(IRange selection, Point point)
        {
            if (!IsEnabled)
            {
                selection.TaskRunner.BeginInvoke(selection.Dispose);
                return;
            }

            var toolbar = new RephraseToolbarWindow(point);
            var opensPopup = false;
            toolbar.RephraseClicked += async (s, e) =>
            {
                opensPopup = true;
                AppInsights.TrackEvent(ProductMetricsType.UIActions, "Rephrase", ProductMetricsLocation.RephraseToolbar);
                await ShowRephrasePopupAsync(selection);
            };
            toolbar.Closed += (s, e) =>
            {
                if (!opensPopup)
                    selection.TaskRunner.BeginInvoke(selection.Dispose);
            };
            Interlocked.Exchange(ref _closeToolbar, () => toolbar.Dispatcher.BeginInvoke(new Action(toolbar.Close)))?.Invoke();
            toolbar.Show();
        }

        // A click on the overlay closes the toolbar. (No field holds the overlay, whose window type only WPF has.)
        private void WatchOverlay(HighlightOverlayBase overlay)
        {
            EventHandler onClick = (s, e) => CloseRephraseToolbar();
            overlay.MouseLeftButtonDown += onClick;
            _stopWatchingOverlay = () => overlay.MouseLeftButtonDown -= onClick;
        }
    }
}
