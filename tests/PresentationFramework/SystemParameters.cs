// Stand-in for PresentationFramework's System.Windows.SystemParameters (WPF is not in Mono): the drag distances that
// ZallaFen's WidgetPlacementManager reads when it is made, with Windows' default (SM_CXDRAG/SM_CYDRAG, 4 pixels).
namespace System.Windows
{
    public static class SystemParameters
    {
        public static double MinimumHorizontalDragDistance => 4;

        public static double MinimumVerticalDragDistance => 4;
    }
}
