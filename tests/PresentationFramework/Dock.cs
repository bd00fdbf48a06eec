// Stand-in for PresentationFramework's System.Windows.Controls.Dock (WPF is not in Mono), with WPF's values: the per-app
// settings (PerAppSetting.WidgetPlacement, a RelativeWidgetPlacement) hold one, so Mono needs it to save them.
namespace System.Windows.Controls
{
    public enum Dock
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
