namespace ZallaFen.Widget
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Threading;
    using GalaSoft.MvvmLight.Views;
    using PRITENO.UI;
    using BrideDor;
    using BrideDor.InApp;
    using BrideDor.PritenoService;
    using BrideDor.StoryEdit;
    using CalnoVex;
    using MelmeFen.HighlightsOverlay;
    using MelmeFen.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// A button control positioned on a Canvas inside the container. The placement manager drives
    /// its dock, position and dragging. It expands on hover after a delay, collapses after leaving,
    /// and shows onboarding, feature and report popups next to ContentRoot.
    /// </summary>
    public class Widget : ItemsControl, IWidget, IDisposable
    {
        private const string BouncingStateName = "Bouncing";
        private const string NotBouncingStateName = "NotBouncing";
        private readonly FrameworkElement _container;
        private readonly WidgetPlacementManager _placementManager;
        private readonly DispatcherTimer _expandTimer;
        private readonly DispatcherTimer _collapseTimer;
        private readonly AppSettings _settings = AppSettings.Instance;
        private readonly AuthenticationService _authService = AuthenticationService.Current;
        private readonly ReportNotificationService _reportNotificationService = ReportNotificationService.Instance;

        private WidgetViewModel _vm;
        private bool _initialized;
        private bool _suppressExpansion;
        private bool _hasOpenMenu;
        private bool _userInputDetected;
        private CancellationTokenSource _showTipCts;

        /// <summary>
        /// Shared by all Widget instances. It must go up once and down once per visibility change
        /// so that it reflects how many widgets are currently visible.
        /// </summary>
        private static int _visibleInstanceCount;

        public Widget(FrameworkElement container, WidgetPlacementManager placementManager)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
            _placementManager = placementManager ?? throw new ArgumentNullException(nameof(placementManager));

            _placementManager.CurrentPlacementChanged += OnCurrentPlacementChanged;
            _placementManager.DragStarted += OnDragStarted;
            _placementManager.DragCompleted += OnDragCompleted;

            _expandTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.3) };
            _expandTimer.Tick += ExpandTimer_Tick;

            _collapseTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.5) };
            _collapseTimer.Tick += CollapseTimer_Tick;

            DataContextChanged += OnDataContextChanged;
            IsEnabledChanged += OnIsEnabledChanged;
            IsVisibleChanged += OnIsVisibleChanged;
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnItemClick));
            _authService.SignedOut += OnSignedOut;

            // Applies the current placement right away so Dock, position and Visibility are
            // correct before the first change event.
            UpdatePlacement();
        }

        private static readonly DependencyPropertyKey DockPropertyKey = DependencyProperty.RegisterReadOnly("Dock", typeof(Dock?), typeof(Widget), null);
        public static readonly DependencyProperty DockProperty = DockPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets the widget's current dock orientation.
        /// </summary>
        public Dock? Dock
        {
            get { return (Dock?)GetValue(DockProperty); }
            private set { SetValue(DockPropertyKey, value); }
        }

        private static readonly DependencyPropertyKey IsDraggingPropertyKey = DependencyProperty.RegisterReadOnly("IsDragging", typeof(bool), typeof(Widget), new PropertyMetadata(OnIsDraggingChanged));
        public static readonly DependencyProperty IsDraggingProperty = IsDraggingPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets a value describing whether the widget is being dragged.
        /// </summary>
        public bool IsDragging
        {
            get { return (bool)GetValue(IsDraggingProperty); }
            private set { SetValue(IsDraggingPropertyKey, value); }
        }

        /// <summary>
        /// Occurs when <see cref="IsDraggingProperty"/> changes.
        /// </summary>
        /// <param name="d">The dependency object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private static void OnIsDraggingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Widget)d).OnIsDraggingChanged();
        }

        /// <summary>
        /// Occurs when <see cref="IsDragging"/> changes.
        /// </summary>
        private void OnIsDraggingChanged()
        {
            if (IsDragging)
            {
                // IsDragging is temporarily set to false after the placement manager
                // determines a new placement during drag. Because of that, we need
                // a separate auxiliary variable to reliably track this state.
                _suppressExpansion = true;
            }
            else
            {
                // When dragging, the pointer should immediately collapse the widget,
                // however, the widget should expand on mouse hover again after the drag completes.
                // Defer setting the variable to false so that we don't instantly expand the widget
                // after drag when the cursor is over the widget.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A new drag may have started before this deferred callback runs. Suppression
                    // is only lifted if the widget is still not being dragged.
                    if (!IsDragging)
                    {
                        _suppressExpansion = false;
                    }
                }), DispatcherPriority.Background);
            }
        }

        private static readonly DependencyPropertyKey IsExpandedPropertyKey = DependencyProperty.RegisterReadOnly("IsExpanded", typeof(bool), typeof(Widget), new PropertyMetadata(OnIsExpandedChanged));
        public static readonly DependencyProperty IsExpandedProperty = IsExpandedPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets or sets whether the widget is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            private set { SetValue(IsExpandedPropertyKey, value); }
        }

        /// <summary>
        /// Occurs when <see cref="IsExpandedProperty"/> changes.
        /// </summary>
        /// <param name="d">The dependency object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Widget)d).OnIsExpandedChanged();
        }

        /// <summary>
        /// Occurs when <see cref="IsExpanded"/> changes.
        /// </summary>
        private void OnIsExpandedChanged()
        {
            if (IsExpanded)
            {
                OnExpanded();
            }
            else
            {
                OnCollapsed();
            }
        }

        private static readonly DependencyPropertyKey ExpandDirectionPropertyKey = DependencyProperty.RegisterReadOnly("ExpandDirection", typeof(WidgetExpandDirection), typeof(Widget), null);
        public static readonly DependencyProperty ExpandDirectionProperty = ExpandDirectionPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets a value indicating in which direction the widget should expand in relation to its main button.
        /// </summary>
        public WidgetExpandDirection ExpandDirection
        {
            get { return (WidgetExpandDirection)GetValue(ExpandDirectionProperty); }
            private set { SetValue(ExpandDirectionPropertyKey, value); }
        }

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(Widget), null);

        /// <summary>
        /// Gets or sets the widget's corner radius.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public static readonly DependencyProperty ShowThrobberProperty = DependencyProperty.Register("ShowThrobber", typeof(bool), typeof(Widget), null);

        /// <summary>
        /// Gets or sets a value indicating whether to show the throbber for busy state indication.
        /// </summary>
        public bool ShowThrobber
        {
            get { return (bool)GetValue(ShowThrobberProperty); }
            set { SetValue(ShowThrobberProperty, value); }
        }

        static Widget()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Widget), new FrameworkPropertyMetadata(typeof(Widget)));
        }

        private FrameworkElement ContentRoot { get; set; }
        private WidgetBackgroundProvider BackgroundProvider { get; set; }

        private bool CanExpand
        {
            get
            {
                // False until the template is applied, because ContentRoot is null until then.
                // Hover expansion also requires no drag in progress, focus mode off, and a
                // signed-in user.
                return !_suppressExpansion
                       && (ContentRoot?.IsMouseOver ?? false)
                       && !FocusModeManager.Current.IsFocusModeOn
                       && _authService.IsSignedIn;
            }
        }

        private bool CanShowTeachingTip
        {
            get
            {
                // A non-null Editor here is what the tip methods rely on when they read
                // _vm.Editor.
                return (ContentRoot?.IsVisible ?? false)
                       && IsEnabled
                       && _vm?.Editor != null;
            }
        }

        public void EnsureInitialized()
        {
            if (_initialized)
            {
                return;
            }

            // The _initialized guard ensures this handler is attached only once.
            _container.SizeChanged += OnContainerSizeChanged;

            // The item is treated as square, sized from Width in both dimensions. For example,
            // Width 48 gives 48×48.
            var itemSize = new Size(Width, Width);
            _placementManager.Initialize(itemSize, _container.RenderSize);

            _initialized = true;
        }

        public void Expand()
        {
            if (!CanExpand)
            {
                return;
            }

            IsExpanded = true;
        }

        public void NotifyMenuOpened()
        {
            _hasOpenMenu = true;
        }

        public void NotifyMenuClosed()
        {
            _hasOpenMenu = false;

            // Closing a menu with the pointer outside collapses immediately instead of waiting for
            // the collapse timer.
            if (!IsMouseOver)
            {
                IsExpanded = false;
            }
        }

        public async Task ShowInAppMessageAsync(InAppMessageInfo message)
        {
            // Messages are skipped if the user has typed since the widget became visible, or if no
            // tip can currently be shown.
            if (CanShowTeachingTip && !_userInputDetected)
            {
                IsExpanded = false;
                StopBounce();

                var cts = new CancellationTokenSource();

                // The handler removes itself on the first key press. Cancellation is posted to the
                // dispatcher, and any exception thrown by Cancel or its callbacks is ignored.
                void cancel(object sender, RawInputKeyboardEventArgs e)
                {
                    RawInputManager.Current.KeyDown -= cancel;
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            cts.Cancel();
                        }
                        catch
                        {
                        }
                    }));
                }

                RawInputManager.Current.KeyDown += cancel;

                try
                {
                    await SynchronizationContextHelper.WithUIContext(
                        InAppManager.Current.TryShowMessageAsync(
                            message,
                            ContentRoot, GetTeachingTipPlacement(),
                            (sender, e) =>
                            {
                                // Requests to close the message are refused while the editor has
                                // open popups.
                                if (_vm.Editor?.HasOpenPopups == true)
                                {
                                    e.Cancel = true;
                                }
                            },
                            TeachingTip_IsOpenChanged,
                            cts.Token));
                }
                finally
                {
                    // Removes the handler if no key was pressed. Removing it a second time after
                    // it already removed itself has no effect.
                    RawInputManager.Current.KeyDown -= cancel;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must provide elements named ContentRoot and BackgroundProvider of these
            // types. The following lines dereference both without checks.
            ContentRoot = GetTemplateChild("ContentRoot") as FrameworkElement;
            ContentRoot.IsVisibleChanged += ContentRoot_IsVisibleChanged;
            ContentRoot.MouseEnter += ContentRoot_MouseEnter;
            ContentRoot.MouseLeave += ContentRoot_MouseLeave;

            BackgroundProvider = GetTemplateChild("BackgroundProvider") as WidgetBackgroundProvider;
            BackgroundProvider.Initialize(_placementManager);

            // Deferred to Background priority so the first tip attempt runs after the pending
            // higher-priority dispatcher work, such as layout.
            Dispatcher.BeginInvoke(new Action(ShowTeachingTip), DispatcherPriority.Background);
        }

        /// <summary>
        /// Detaches the widget from the authentication service.
        /// </summary>
        public void Dispose()
        {
            _authService.SignedOut -= OnSignedOut;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Hovering stops any bounce, using the transition rather than jumping.
            StopBounce(false);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // Only presses not already handled during tunnelling reach the placement manager and
            // can begin a drag.
            if (!e.Handled)
            {
                _placementManager.HandleMouseDown(e.GetPosition(_container));
            }
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            // Moves are forwarded only while the left button is held, so plain hovering never
            // drives placement.
            if (!e.Handled && e.LeftButton == MouseButtonState.Pressed)
            {
                _placementManager.HandleMouseMove(e.GetPosition(_container));
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);

            if (!e.Handled)
            {
                _placementManager.HandleMouseUp();
            }
        }

        /// <summary>
        /// Occurs when the widget's view model is changed.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old view model is detached first, so a replaced view model no longer raises
            // handlers on this widget.
            if (_vm != null)
            {
                _vm.PropertyChanged -= ViewModel_PropertyChanged;
            }

            _vm = DataContext as WidgetViewModel;

            if (_vm != null)
            {
                _vm.PropertyChanged += ViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Occurs when <see cref="UIElement.IsEnabledChanged"/> property changes
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsEnabled)
            {
                IsExpanded = false;
                // A disabled widget never stays expanded or bouncing.
                StopBounce();
            }
        }

        /// <summary>
        /// Occurs when <see cref="UIElement.IsVisibleChanged"/> property changes
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                // Keyboard and report-ready handlers are attached only while visible and detached
                // when hidden, mirroring the instance count.
                ChangeVisibleInstanceCount(1);

                RawInputManager.Current.KeyDown += OnUserInput;
                _reportNotificationService.ReportReady += OnReportReady;
            }
            else
            {
                ChangeVisibleInstanceCount(-1);

                RawInputManager.Current.KeyDown -= OnUserInput;
                _reportNotificationService.ReportReady -= OnReportReady;
                // Resetting the flag lets in-app messages show again the next time the widget
                // becomes visible.
                _userInputDetected = false;
                StopBounce();
                ShowThrobber = false;
            }
        }

        /// <summary>
        /// Occurs when the user gives input while the widget is visible.
        /// </summary>
        /// <param name="sender">The object producing the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnUserInput(object sender, RawInputKeyboardEventArgs e)
        {
            // One-shot: after the first key press since becoming visible, in-app messages are
            // skipped until the widget is hidden and shown again.
            RawInputManager.Current.KeyDown -= OnUserInput;
            _userInputDetected = true;
        }

        /// <summary>
        /// Occurs when a report is ready.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnReportReady(object sender, HandledEventArgs e)
        {
            // The same event args are passed to every subscriber. The first widget that shows the
            // popup marks the event handled, so other visible instances do not show it too.
            if (e.Handled)
            {
                return;
            }

            // CanShowTeachingTip guarantees _vm.Editor is non-null before IsFeedbackHistoryOpen is
            // read.
            if (CanShowTeachingTip
                && !_vm.Editor.IsFeedbackHistoryOpen
                && ShowReportReadyPopup())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Occurs when the view model's properties change.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof(_vm.Editor) evaluates to "Editor" and does not read _vm.
            if (e.PropertyName == nameof(_vm.Editor))
            {
                if (_vm.Editor != null)
                {
                    ShowTeachingTip();
                }
                else
                {
                    CancelShowTeachingTip();
                }
            }
        }

        /// <summary>
        /// Occurs when the <see cref="ContentRoot"/> element's IsVisible property changes.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void ContentRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ContentRoot.IsVisible)
            {
                ShowTeachingTip();
            }
            else
            {
                CancelShowTeachingTip();
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer enters the widget.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void ContentRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            // Re-entering within the 0.5 s collapse delay cancels the pending collapse.
            _collapseTimer.Stop();

            if (!IsExpanded)
            {
                if (CanExpand)
                {
                    // Expansion waits 0.3 s of hovering. Leaving before then stops the timer.
                    _expandTimer.Start();
                }
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer leaves the widget.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void ContentRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            _expandTimer.Stop();

            // An open menu keeps the widget expanded. NotifyMenuClosed collapses it if the pointer
            // has already left.
            if (IsExpanded && !_hasOpenMenu)
            {
                _collapseTimer.Start();
            }
        }

        /// <summary>
        /// Occurs when <see cref="_expandTimer"/> ticks.
        /// </summary>
        /// <param name="sender">The object producing the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void ExpandTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer one-shot. Expand rechecks CanExpand because the conditions
            // may have changed during the delay.
            _expandTimer.Stop();
            Expand();
        }

        /// <summary>
        /// Occurs when <see cref="_collapseTimer"/> ticks.
        /// </summary>
        /// <param name="sender">The object producing the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void CollapseTimer_Tick(object sender, EventArgs e)
        {
            IsExpanded = false;
        }

        /// <summary>
        /// Occurs when the container's size changes.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnContainerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            _placementManager.HandleContainerSizeChanged(e.NewSize);
        }

        /// <summary>
        /// Occurs when widget placement manager determines a new widget placement.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnCurrentPlacementChanged(object sender, EventArgs e)
        {
            UpdatePlacement();
        }

        /// <summary>
        /// Updates positioning values to position the button within its container according to
        /// the widget placement manager's current placement.
        /// </summary>
        private void UpdatePlacement()
        {
            // A null placement hides the widget. Any placement shows it, docks it, and positions
            // it on the Canvas.
            if (_placementManager.CurrentPlacement is WidgetPlacement placement)
            {
                Dock = placement.Dock;
                Canvas.SetLeft(this, placement.Position.X);
                Canvas.SetTop(this, placement.Position.Y);
                Visibility = Visibility.Visible;
            }
            else
            {
                Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Occurs when the widget placement manager starts processing a dragging action.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnDragStarted(object sender, EventArgs e)
        {
            // Collapse first, then mark the drag so hover cannot re-expand the widget mid-drag.
            // Capturing the mouse keeps move and up events arriving when the pointer leaves the
            // widget.
            IsExpanded = false;
            IsDragging = true;
            CaptureMouse();
        }

        /// <summary>
        /// Occurs when the widget placement manager completes processing a dragging action.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnDragCompleted(object sender, EventArgs e)
        {
            // Capture is released before IsDragging is cleared. Clearing it schedules the deferred
            // end of expansion suppression.
            ReleaseMouseCapture();
            IsDragging = false;
        }

        /// <summary>
        /// Occurs when the widget expands.
        /// </summary>
        private void OnExpanded()
        {
            ShowThrobber = false;
            // Direction is recomputed on each expansion, since the widget may have been dragged
            // since the last one.
            ExpandDirection = DetermineExpandDirection();
            AppInsights.TrackEvent(ProductMetricsType.Usage, "Widget Expanded", location: ProductMetricsLocation.MSOffice365);
        }

        /// <summary>
        /// Occurs when the widget collapses.
        /// </summary>
        private void OnCollapsed()
        {
            AppInsights.TrackEvent(ProductMetricsType.Usage, "Widget Collapsed", location: ProductMetricsLocation.MSOffice365);
        }

        /// <summary>
        /// Determines in which direction the widget should expand,
        /// considering its current placement within its container.
        /// </summary>
        /// <returns>
        /// An instance of the <see cref="WidgetExpandDirection"/> enumeration
        /// describing in which direction the widget should expand.
        /// </returns>
        private WidgetExpandDirection DetermineExpandDirection()
        {
            // Example: Top 500 and ActualHeight 40 give a centre of 520. A container 800 high has
            // a centre of 400. Since 520 > 400, the widget expands Up.
            double widgetCenterY = Canvas.GetTop(this) + ActualHeight / 2;
            double containerCenterY = _container.ActualHeight / 2;

            return widgetCenterY > containerCenterY
                    ? WidgetExpandDirection.Up
                    : WidgetExpandDirection.Down;
        }

        /// <summary>
        /// Occurs when a command button is clicked.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnItemClick(object sender, RoutedEventArgs e)
        {
            IsExpanded = false;
        }

        /// <summary>
        /// Occurs after the user signs out.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">The event data.</param>
        private void OnSignedOut(object sender, EventArgs e)
        {
            IsExpanded = false;
        }

        /// <summary>
        /// Tries to show a teaching tip.
        /// </summary>
        [SuppressMessage("Style", "VSTHRD100:Avoid async void methods", Justification = "Event-triggered")]
        private async void ShowTeachingTip()
        {
            if (!CanShowTeachingTip)
            {
                return;
            }

            // The source is published through _showTipCts so CancelShowTeachingTip can abort the
            // awaited story edit step when the editor goes away or ContentRoot hides.
            var cts = new CancellationTokenSource();

            try
            {
                _showTipCts = cts;

                // At most one popup is shown per attempt, in priority order: onboarding, then the
                // story edit tip, then the report ready popup.
                bool shown = ShowOnboardingPopup();

                if (!shown)
                {
                    shown = await ShownStoryEditTip(cts.Token);
                }

                if (!shown)
                {
                    ShowReportReadyPopup();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // A later ShowTeachingTip call may have replaced _showTipCts with its own source.
                // Only clear the field if it still holds this call's source, so the newer call
                // stays cancellable.
                if (_showTipCts == cts)
                {
                    _showTipCts = null;
                }

                cts?.Dispose();
            }
        }

        private void CancelShowTeachingTip()
        {
            _showTipCts?.Cancel();
            _showTipCts = null;
        }

        /// <summary>
        /// Tries to show an onboarding popup.
        /// </summary>
        /// <returns>True if a popup was shown, otherwise false.</returns>
        private bool ShowOnboardingPopup()
        {
            if (!_settings.ActualHasShownWidgetOnboarding)
            {
                IsExpanded = false;
                StopBounce();

                var popup = new CarouselPopup(new OnboardingPopupViewModel())
                {
                    Target = ContentRoot,
                    PreferredPlacement = GetTeachingTipPlacement()
                };

                popup.IsOpenChanged += TeachingTip_IsOpenChanged;
                popup.Closed += OnboardingPopup_Closed;
                popup.IsOpen = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to show a story edit tip.
        /// </summary>
        /// <param name="ct">A cancellation token.</param>
        /// <returns>True if a popup was shown, otherwise false.</returns>
        private async Task<bool> ShownStoryEditTip(CancellationToken ct)
        {
            // With both tips already shown, return early and skip reading the document text.
            if (_settings.HasShownCritiqueTip && _settings.HasShownManuscriptAnalysisTip)
            {
                return false;
            }

            var editor = _vm.Editor;

            if (editor.TextEditor.CanGetDocumentText)
            {
                string text = await SynchronizationContextHelper.WithUIContext(
                    _vm.Editor.TextTaskRunner.InvokeAsync(() =>
                    {
                        return editor.TextEditor.DocumentText;
                    }));

                // The text was read asynchronously. If the tip was cancelled meanwhile, stop here
                // so no popup opens for an editor that is gone or a hidden ContentRoot.
                ct.ThrowIfCancellationRequested();

                int wordCount = text.GetWordCount();

                // Word-count bands: above 4000 only the manuscript analysis tip is considered, and
                // 501 to 4000 only the critique tip. At 500 or fewer, nothing is shown. A
                // 5000-word text whose manuscript tip was already shown gets no tip; it does not
                // fall back to the critique tip.
                if (wordCount > 4000)
                {
                    if (!_settings.HasShownManuscriptAnalysisTip)
                    {
                        IsExpanded = false;
                        StopBounce();
                        var popup = new FeatureTip(
                            new ManuscriptAnalysisFeatureTipViewModel(_authService.User.IsPremium.GetValueOrDefault()))
                        {
                            Target = ContentRoot,
                            PreferredPlacement = GetTeachingTipPlacement()
                        };

                        popup.IsOpenChanged += TeachingTip_IsOpenChanged;
                        popup.Closed += (object sender, TeachingTipClosedEventArgs e) =>
                        {
                            // The shown flags are saved when the tip closes, not when it opens.
                            _settings.HasShownManuscriptAnalysisTip = true;
                            _settings.HighlightStoryEdit = true;
                            _settings.Save();
                        };
                        popup.IsOpen = true;
                        // The throbber stays on until the widget expands or becomes hidden.
                        ShowThrobber = true;
                        return true;
                    }
                }
                else if (wordCount > 500)
                {
                    if (!_settings.HasShownCritiqueTip)
                    {
                        IsExpanded = false;
                        StopBounce();
                        var popup = new FeatureTip(
                            new CritiqueFeatureTipViewModel(_authService.User.IsPremium.GetValueOrDefault()))
                        {
                            Target = ContentRoot,
                            PreferredPlacement = GetTeachingTipPlacement()
                        };

                        popup.IsOpenChanged += TeachingTip_IsOpenChanged;
                        popup.Closed += (object sender, TeachingTipClosedEventArgs e) =>
                        {
                            _settings.HasShownCritiqueTip = true;
                            _settings.HighlightStoryEdit = true;
                            _settings.Save();
                        };
                        popup.IsOpen = true;
                        ShowThrobber = true;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tries to show the report ready popup.
        /// </summary>
        /// <returns>True if a popup was shown, otherwise false.</returns>
        private bool ShowReportReadyPopup()
        {
            var readyReport = _reportNotificationService.GetReadyReport();

            if (readyReport != null)
            {
                IsExpanded = false;
                StopBounce();

                var popup = new BrideDor.Views.Controls.ReportReadyPopup(readyReport)
                {
                    Target = ContentRoot,
                    PreferredPlacement = GetTeachingTipPlacement()
                };

                popup.IsOpenChanged += TeachingTip_IsOpenChanged;
                popup.OpenReportRequested += ReportReadyPopup_OpenReportRequested;
                popup.IsOpen = true;
                // The report is marked notified by its BlobName only after its popup has been
                // opened.
                _reportNotificationService.MarkReadyReportAsNotified(readyReport.BlobName);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Occurs when the report ready popup requests to open a report.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="report">Report info.</param>
        private void ReportReadyPopup_OpenReportRequested(
            object sender,
            ReportHistoryItemInfo report)
        {
            _vm.Editor?.ShowStoryEditPanelAsync(report);
        }

        /// <summary>
        /// Occurs when the user closed the onboarding popup.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnboardingPopup_Closed(object sender, TeachingTipClosedEventArgs e)
        {
            BeginBounce();
        }

        /// <summary>
        /// Occurs when the teaching tip opens or closes.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void TeachingTip_IsOpenChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The widget is disabled while any teaching tip is open. This collapses it and stops
            // the bounce through OnIsEnabledChanged, and it is re-enabled when the tip closes.
            IsEnabled = !(bool)e.NewValue;
        }

        /// <summary>
        /// Starts the bounce animation.
        /// </summary>
        private void BeginBounce()
        {
            // No bounce while hidden, disabled, hovered or in focus mode.
            if (IsVisible && IsEnabled && !IsMouseOver && !FocusModeManager.Current.IsFocusModeOn)
            {
                // Entering NotBouncing first makes the move to Bouncing a real state change, so
                // the bounce restarts even if the widget was already in Bouncing. Moving to the
                // current state does not restart its storyboard.
                VisualStateManager.GoToState(this, NotBouncingStateName, false);
                VisualStateManager.GoToState(this, BouncingStateName, false);
            }
        }

        /// <summary>
        /// Stops the bounce animation.
        /// </summary>
        /// <param name="immediately">
        /// True to stop the animation immediately; false to stop it
        /// using a transition. The default is true.
        /// </param>
        private void StopBounce(bool immediately = true)
        {
            // The default true jumps straight to NotBouncing. Hover passes false to use the state
            // transition.
            VisualStateManager.GoToState(this, NotBouncingStateName, !immediately);
        }

        /// <summary>
        /// Returns the preferred <see cref="TeachingTipPlacementMode"/> based
        /// on the current dock placement of the widget.
        /// </summary>
        /// <returns>The preferred <see cref="TeachingTipPlacementMode" />.</returns>
        private TeachingTipPlacementMode GetTeachingTipPlacement()
        {
            // Docked left places the tip to the right. Any other dock, including null, places it
            // to the left.
            return Dock == System.Windows.Controls.Dock.Left
                    ? TeachingTipPlacementMode.Right
                    : TeachingTipPlacementMode.Left;
        }

        /// <summary>
        /// Changes the visible instance count.
        /// </summary>
        /// <param name="delta">The amount by which to change.</param>
        private static void ChangeVisibleInstanceCount(int delta)
        {
            _visibleInstanceCount += delta;
            // Auto-checking stays on while at least one widget is visible. For example, with two
            // visible widgets the count is 2. When one hides it drops to 1, and AutoCheck stays
            // true.
            ReportNotificationService.Instance.AutoCheck = _visibleInstanceCount > 0;
        }
    }
}
