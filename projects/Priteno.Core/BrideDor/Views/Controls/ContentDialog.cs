using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Views.Controls
{
    /// <summary>
    /// A message box of the program's own: Title, Content, and one or two buttons. ShowDialog returns true for the primary
    /// button, false for the secondary one or the window's close box.
    /// </summary>
    public class ContentDialog : PwaWindow
    {
        public static readonly DependencyProperty PrimaryButtonTextProperty =
            DependencyProperty.Register(nameof(PrimaryButtonText), typeof(string), typeof(ContentDialog));

        public static readonly DependencyProperty SecondaryButtonTextProperty =
            DependencyProperty.Register(nameof(SecondaryButtonText), typeof(string), typeof(ContentDialog));

        static ContentDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentDialog), new FrameworkPropertyMetadata(typeof(ContentDialog)));
        }

        public ContentDialog()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        public string PrimaryButtonText
        {
            get => (string)GetValue(PrimaryButtonTextProperty);
            set => SetValue(PrimaryButtonTextProperty, value);
        }

        public string SecondaryButtonText
        {
            get => (string)GetValue(SecondaryButtonTextProperty);
            set => SetValue(SecondaryButtonTextProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Hook("PART_PrimaryButton", PrimaryButtonText, true);
            Hook("PART_SecondaryButton", SecondaryButtonText, false);
        }

        private void Hook(string partName, string text, bool result)
        {
            if (GetTemplateChild(partName) is Button button)
            {
                button.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
                button.Click += (s, e) => DialogResult = result;
            }
        }
    }
}
