namespace ZallaFen.Widget
{
    using GalaSoft.MvvmLight.Messaging;
    using BrideDor;
    using BrideDor.Messages;
    using System.Windows;

    public class StoryEditItem : WidgetItemBase
    {
        private readonly AppSettings _settings = AppSettings.Instance;
        private readonly NoTextTipManager _noTextTipManager;

        public StoryEditItem()
        {
            _noTextTipManager = new NoTextTipManager(this);

            DataContextChanged += OnDataContextChanged;
            Click += OnClick;
            Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
        }

        public static readonly DependencyProperty IsPanelOpenProperty = DependencyProperty.Register("IsPanelOpen", typeof(bool), typeof(StoryEditItem), new PropertyMetadata(OnIsPanelOpenChanged));

        /// <summary>
        /// Gets or sets a value indicating whether the item's panel is open.
        /// This is a dependency property.
        /// </summary>
        public bool IsPanelOpen
        {
            get { return (bool)GetValue(IsPanelOpenProperty); }
            set { SetValue(IsPanelOpenProperty, value); }
        }

        /// <summary>
        /// Invoked when the value of <see cref="IsPanelOpenProperty"/> has changed.
        /// </summary>
        /// <param name="d">The dependency object that has changed a property value.</param>
        /// <param name="e">Data describing the changes.</param>
        private static void OnIsPanelOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((StoryEditItem)d).OnIsPanelOpenChanged();
        }

        /// <summary>
        /// Invoked when the value of <see cref="IsPanelOpen"/> has changed.
        /// </summary>
        private void OnIsPanelOpenChanged()
        {
            if (IsPanelOpen)
            {
                OnRequestActivate();
            }
            else
            {
                OnRequestDeactivate();
            }
        }

        static StoryEditItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StoryEditItem), new FrameworkPropertyMetadata(typeof(StoryEditItem)));
        }

        /// <summary>
        /// Gets or sets the currently attached story editor.
        /// </summary>
        private IAttachedEditor Editor { get; set; }

        public override void Dispose()
        {
            base.Dispose();
            DataContextChanged -= OnDataContextChanged;
            Editor = null;
            Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// Determines whether the widget command provided by this
        /// item should be visible.
        /// </summary>
        /// <returns>True if the command should be visible, otherwise false.</returns>
        protected override bool DetermineVisibility()
        {
            return base.DetermineVisibility()
                && FeatureToggleManager.Instance.IsFeatureEnabled("StoryEditingProduction");
        }

        /// <summary>
        /// Occurs when the control's view model is changed.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Editor = DataContext as IAttachedEditor;
        }

        /// <summary>
        /// Occurs when the command button is clicked.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Provides data for the event.</param>
        private void OnClick(object sender, RoutedEventArgs e)
        {
            if (_settings.HighlightStoryEdit)
            {
                _settings.HighlightStoryEdit = false;
                _settings.Save();
            }

            if (Editor != null)
            {
                if (IsPanelOpen)
                {
                    TrackUIAction("Close Story Editing Popup");
                    Editor.CloseStoryEditPanel();
                }
                else
                {
                    TrackUIAction("Open Story Editing Popup");
                    _ = Editor.ShowStoryEditPanelAsync(null);
                }
            }
            else
            {
                _noTextTipManager.HandleClick();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Occurs when the state of a feature has changed.
        /// </summary>
        /// <param name="m">Message.</param>
        private void OnFeatureStateChanged(FeatureStateChangedMessage m)
        {
            if (m.FeatureName == "StoryEditingProduction")
            {
                UpdateDesiredVisibility();
            }
        }
    }
}
