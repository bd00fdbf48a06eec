using System;
using System.Threading;
using System.Threading.Tasks;
using BrideDor.ViewModels;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Rephrase;
using PRITENOTextObjectModel;

namespace BrideDor.Rephrase
{
    /// <summary>
    /// Rephrase on demand for one editor: opens the rephrase popup (<see cref="MelmeFen.UserInteractions.IUserInteractions.ShowRephrasePopupAsync"/>)
    /// on a selection, and closes it when the user clicks the overlay, scrolls or leaves.
    /// </summary>
    public class RephraseManager : IDisposable
    {
        private readonly AnalysisViewModelBase _vm;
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

        /// <summary>For an Office application; <paramref name="mouseListenerFactory"/> defaults to the raw-input mouse listener.</summary>
        public RephraseManager(IApplication application, AnalysisViewModelBase vm, HighlightOverlayBase overlay, IMouseListenerFactory mouseListenerFactory = null)
            : this(vm, overlay)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            MouseListenerFactory = mouseListenerFactory ?? new MouseListenerFactory();
        }

        private RephraseManager(AnalysisViewModelBase vm, HighlightOverlayBase overlay)
        {
            _vm = vm ?? throw new ArgumentNullException(nameof(vm));
            if (overlay != null)
                WatchOverlay(overlay);
        }

        /// <summary>Where the Office toolbar gets its mouse listener (null for the desktop editors).</summary>
        protected IMouseListenerFactory MouseListenerFactory { get; }

        /// <summary>Rephrase is on in the settings and allowed in this editor.</summary>
        public bool IsEnabled => !_isDisposed && PritenoSettings.Instance.RephraseOn && _vm.AllowRephraseAndSparks;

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

        public void CloseRephraseToolbar()
        {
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
            _stopWatchingOverlay?.Invoke();
            CloseRephraseToolbar();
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
