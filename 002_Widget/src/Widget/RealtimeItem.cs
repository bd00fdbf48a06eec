/*
 * Widget button reflecting live writing feedback for the attached editor. Its DataContext supplies
 * the editor, and a bound RealtimeViewModel supplies the error count, score, empty-document flag
 * and queue flag. Changes to these, to IsEnabled or to the panel-open flag all funnel into
 * UpdateState, which recomputes the read-only State used for styling. A separate loading path
 * turns queue activity into ShowLoadingIndicator only after three seconds of continuous loading,
 * so short bursts never flash the indicator. A click toggles the editor's realtime panel, or shows
 * a no-text tip when no editor is attached.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using BrideDor.Utils;
using BrideDor.ViewModels.Realtime;
using MelmeFen.Utils;

namespace ZallaFen.Widget
{
    /// <summary>
    /// Button with state representing realtime feedback.
    /// </summary>
    public class RealtimeItem : WidgetItemBase
    {
        /// <summary>
        /// Set from DataContext. Null means no editor is attached, which forces the NoEditor state
        /// and routes clicks to the tip manager.
        /// </summary>
        private IAttachedEditor _editor;
        private bool _isLoading;
        /// <summary>
        /// One-shot delay timer: it starts when loading begins, and on its tick it stops itself and
        /// publishes the current loading flag.
        /// </summary>
        private readonly DispatcherTimer _loadingTimer;
        private readonly NoTextTipManager _noTextTipManager;

        /// <summary>
        /// State and ShowLoadingIndicator are registered read-only, so only this class can set them
        /// through their keys, while templates can still bind to them.
        /// </summary>
        private static readonly DependencyPropertyKey StatePropertyKey = DependencyProperty.RegisterReadOnly(
            "State",
            typeof(RealtimeItemState),
            typeof(RealtimeItem),
            new PropertyMetadata(RealtimeItemState.NoEditor));

        public static readonly DependencyProperty StateProperty = StatePropertyKey.DependencyProperty;

        /// <summary>
        /// Its change callback recomputes State and sends an activate or deactivate request to the
        /// base class, so the widget follows the panel whenever this value is set.
        /// </summary>
        public static readonly DependencyProperty IsRealtimePanelOpenProperty = DependencyProperty.Register(
            "IsRealtimePanelOpen",
            typeof(bool),
            typeof(RealtimeItem),
            new PropertyMetadata(OnIsRealtimePanelOpenChanged));

        public static readonly DependencyProperty RealtimeViewModelProperty = DependencyProperty.Register(
            "RealtimeViewModel",
            typeof(RealtimeViewModel),
            typeof(RealtimeItem),
            new PropertyMetadata(OnRealtimeViewModelChanged));

        private static readonly DependencyPropertyKey ShowLoadingIndicatorPropertyKey = DependencyProperty.RegisterReadOnly(
            "ShowLoadingIndicator",
            typeof(bool),
            typeof(RealtimeItem),
            null);

        public static readonly DependencyProperty ShowLoadingIndicatorProperty = ShowLoadingIndicatorPropertyKey.DependencyProperty;

        static RealtimeItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RealtimeItem), new FrameworkPropertyMetadata(typeof(RealtimeItem)));
        }

        public RealtimeItem()
        {
            _loadingTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(3),
            };
            _loadingTimer.Tick += OnLoadingTimerTick;

            _noTextTipManager = new NoTextTipManager(this);

            DataContextChanged += OnDataContextChanged;
            Click += OnClick;
            IsEnabledChanged += OnIsEnabledChanged;
        }

        /// <summary>
        /// A tick only arrives if loading stayed true for the whole interval, because
        /// OnIsLoadingChanged stops the timer when loading ends. Reading IsLoading again keeps the
        /// indicator in step.
        /// </summary>
        private void OnLoadingTimerTick(object sender, EventArgs e)
        {
            _loadingTimer.Stop();
            ShowLoadingIndicator = IsLoading;
        }

        public RealtimeItemState State
        {
            get { return (RealtimeItemState)GetValue(StateProperty); }
            private set { SetValue(StatePropertyKey, value); }
        }

        public bool IsRealtimePanelOpen
        {
            get { return (bool)GetValue(IsRealtimePanelOpenProperty); }
            set { SetValue(IsRealtimePanelOpenProperty, value); }
        }

        private static void OnIsRealtimePanelOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RealtimeItem)d).OnIsRealtimePanelOpenChanged();
        }

        private void OnIsRealtimePanelOpenChanged()
        {
            UpdateState();
            if (IsRealtimePanelOpen)
            {
                OnRequestActivate();
            }
            else
            {
                OnRequestDeactivate();
            }
        }

        public RealtimeViewModel RealtimeViewModel
        {
            get { return (RealtimeViewModel)GetValue(RealtimeViewModelProperty); }
            set { SetValue(RealtimeViewModelProperty, value); }
        }

        private static void OnRealtimeViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RealtimeItem)d).OnRealtimeViewModelChanged((RealtimeViewModel)e.OldValue, (RealtimeViewModel)e.NewValue);
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old view model to the new one, so a
        /// replaced or cleared view model no longer drives this control. It then re-derives state
        /// and loading from the new value; a null view model gives NoEditor (unless disabled) and
        /// not loading.
        /// </summary>
        private void OnRealtimeViewModelChanged(RealtimeViewModel oldRealtimeViewModel, RealtimeViewModel newRealtimeViewModel)
        {
            if (oldRealtimeViewModel != null)
            {
                oldRealtimeViewModel.PropertyChanged -= RealtimeViewModel_PropertyChanged;
            }

            if (newRealtimeViewModel != null)
            {
                newRealtimeViewModel.PropertyChanged += RealtimeViewModel_PropertyChanged;
            }

            UpdateState();
            UpdateIsLoading();
        }

        public bool ShowLoadingIndicator
        {
            get { return (bool)GetValue(ShowLoadingIndicatorProperty); }
            private set { SetValue(ShowLoadingIndicatorPropertyKey, value); }
        }

        private IAttachedEditor Editor
        {
            get { return _editor; }
            set
            {
                if (_editor != value)
                {
                    _editor = value;
                    UpdateState();
                }
            }
        }

        private bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnIsLoadingChanged();
                }
            }
        }

        /// <summary>
        /// Setting RealtimeViewModel to null runs its change callback, which unsubscribes from the
        /// old view model. Clearing Editor likewise recomputes State.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            DataContextChanged -= OnDataContextChanged;
            RealtimeViewModel = null;
            Editor = null;
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            if (Editor != null)
            {
                if (IsRealtimePanelOpen)
                {
                    TrackUIAction("Collapse realtime panel");
                    Editor.CloseRealtimePanel();
                }
                else
                {
                    TrackUIAction("Expand realtime panel");
                    Editor.ShowRealtimePanelAsync();
                }
            }
            else
            {
                _noTextTipManager.HandleClick();
            }

            // Marking the click handled stops it from bubbling to parent elements.
            e.Handled = true;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Editor = DataContext as IAttachedEditor;
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateState();
        }

        private void RealtimeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(RealtimeViewModel.ErrorCount):
                case nameof(RealtimeViewModel.OverallScore):
                case nameof(RealtimeViewModel.IsDocumentEmpty):
                    // Only these properties affect the button. The recomputation is queued through
                    // TaskRunner rather than run inside the view model's notification.
                    TaskRunner.Instance.BeginInvoke(UpdateState);
                    break;
                case nameof(RealtimeViewModel.HasQueueItems):
                    TaskRunner.Instance.BeginInvoke(UpdateIsLoading);
                    break;
            }
        }

        private void UpdateState()
        {
            State = DetermineState();
        }

        /// <summary>
        /// Checks run in priority order. Disabled comes first; then a missing editor or view model
        /// gives NoEditor; then an empty document; then zero errors gives Success; the score splits
        /// the rest at 80. Example: 3 errors with score 80 gives Positive, and with score 79 gives
        /// Negative.
        /// </summary>
        private RealtimeItemState DetermineState()
        {
            if (!IsEnabled)
            {
                return RealtimeItemState.Disabled;
            }
            else if (Editor != null)
            {
                RealtimeViewModel realtimeViewModel = RealtimeViewModel;
                if (realtimeViewModel != null)
                {
                    if (realtimeViewModel.IsDocumentEmpty)
                    {
                        return RealtimeItemState.EmptyEditor;
                    }
                    else if (realtimeViewModel.ErrorCount == 0)
                    {
                        return RealtimeItemState.Success;
                    }
                    else if (realtimeViewModel.OverallScore >= 80)
                    {
                        return RealtimeItemState.Positive;
                    }
                    else
                    {
                        return RealtimeItemState.Negative;
                    }
                }
            }

            return RealtimeItemState.NoEditor;
        }

        private void UpdateIsLoading()
        {
            // A missing view model counts as not loading.
            IsLoading = RealtimeViewModel?.HasQueueItems ?? false;
        }

        /// <summary>
        /// Showing the indicator is delayed by the timer, but hiding it is immediate, so it clears
        /// as soon as the queue empties.
        /// </summary>
        private void OnIsLoadingChanged()
        {
            if (IsLoading)
            {
                _loadingTimer.Start();
            }
            else
            {
                _loadingTimer.Stop();
                ShowLoadingIndicator = false;
            }
        }
    }
}
