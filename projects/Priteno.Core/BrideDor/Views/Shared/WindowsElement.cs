using System.Windows;

namespace BrideDor.Views.Shared
{
    /// <summary>
    /// How the window that hosts a panel should look (inherited down the tree, read by the hosting window): as an overlay,
    /// as a menu, with the acrylic (blurred) background.
    /// </summary>
    public static class WindowsElement
    {
        public static readonly DependencyProperty OverlayEnabledProperty =
            DependencyProperty.RegisterAttached("OverlayEnabled", typeof(bool), typeof(WindowsElement), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ShowAsMenuProperty =
            DependencyProperty.RegisterAttached("ShowAsMenu", typeof(bool), typeof(WindowsElement), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty WithAcrylicProperty =
            DependencyProperty.RegisterAttached("WithAcrylic", typeof(bool), typeof(WindowsElement), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetOverlayEnabled(DependencyObject d, bool value) => d.SetValue(OverlayEnabledProperty, value);

        public static void SetShowAsMenu(DependencyObject d, bool value) => d.SetValue(ShowAsMenuProperty, value);

        public static void SetWithAcrylic(DependencyObject d, bool value) => d.SetValue(WithAcrylicProperty, value);
    }
}
