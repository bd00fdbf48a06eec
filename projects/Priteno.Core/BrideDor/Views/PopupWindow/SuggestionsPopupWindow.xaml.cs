using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>
    /// The suggestions popup: a tag's hint, its suggestions (a click accepts one) and Ignore, Add to dictionary, Disable rule
    /// and Help, at the point it was asked for. It hides after a click, when it loses the focus or when it is closed.
    /// </summary>
    public partial class SuggestionsPopupWindow : IPopupWindow
    {
        public SuggestionsPopupWindow()
        {
            InitializeComponent();
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => Hide()));
            Deactivated += (s, e) => Hide();
        }

        public void ShowPopup(DocTagViewModel docTagViewModel, System.Drawing.Point point)
        {
            DataContext = docTagViewModel;
            Left = point.X;
            Top = point.Y;
            Show();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
