using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Reports
{
    /// <summary>The reports panel's screen for a document with no text.</summary>
    public class DocumentEmptyScreen : ContentControl
    {
        public DocumentEmptyScreen()
        {
            Content = new TextBlock { Text = "The document is empty. Write something, then run a report.", TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            Visibility = Visibility.Collapsed;
        }
    }
}
