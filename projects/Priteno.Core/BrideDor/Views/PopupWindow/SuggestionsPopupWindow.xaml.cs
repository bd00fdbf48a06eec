using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MelmeFen.Rephrase;
using PRITENO.UI;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>
    /// The suggestions popup: a tag's hint, its example, its suggestions (a click accepts one) and links, or for a consistency
    /// tag its group's variants and Correct all, the style guide's Accept all, Ignore, Add to dictionary, Disable rule and
    /// Report incorrect (each also "… &amp; next", which moves on to the next suggestion), Rephrase and Help, at the point it
    /// was asked for. It shows without taking the focus from the editor (a click on it does not take it either) and hides after
    /// a click, when it is asked to (HidePopup), when it loses the focus or when it is closed.
    /// </summary>
    public partial class SuggestionsPopupWindow : IPopupWindow
    {
        public SuggestionsPopupWindow()
        {
            InitializeComponent();
            // Hidden once the button's command has run (it queues its work on the editor's text thread, where the popup is still open).
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => Dispatcher.BeginInvoke(new System.Action(Hide))));
            Deactivated += (s, e) => Hide();
            SharedHelpers.DisableActivationOnClick(this);
        }

        public void ShowPopup(DocTagViewModel docTagViewModel, System.Drawing.Point point)
        {
            DataContext = docTagViewModel;
            MoveTo(point);
            Show();
        }

        // A variant the user picks in a consistency tag's list is used at the tag, on the tag's text thread, where its range is
        // written and read back. The list also changes its selection when the popup moves to another tag (it drops the pick as
        // its items go, then takes the tag's variant from the binding): those are not picks, and a two-way binding would hand
        // them to the tag the list was showing.
        private void OnVariantSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var list = (ListBox)sender;
            var index = list.SelectedIndex;
            if (list.DataContext is ConsistencyTagViewModel tag && list.ItemsSource == tag.ConsistencySuggestions
                && index >= 0 && index != tag.CurrentConsistencyIndex)
                tag.TextTaskRunner.BeginInvoke(() => tag.CurrentConsistencyIndex = index);
        }

        // A tag that can be rephrased: the rephrase popup on the tag's text, with the tag's rephrase model and context.
        private async void OnRephraseClick(object sender, RoutedEventArgs e)
        {
            var tag = (DocTagViewModel)DataContext;
            var range = tag.Range.GetRange();
            using (var options = new RephraseOptions
            {
                AnalysisContext = tag.AnalysisContext,
                Selection = range,
                LeaveSelectionAlive = true,
                InitiatingTag = tag,
                Model = tag.Tag.RephraseModel,
                Context = tag.Tag.RephraseContext,
            })
            {
                await tag.AnalysisContext.Interactions.ShowRephrasePopupAsync(range, options, CancellationToken.None);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
