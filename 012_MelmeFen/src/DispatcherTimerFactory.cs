/*
 * Returns a WinForms-based timer when PritenoConfig.IsOffice is set; otherwise a WPF timer, the
 * only one given the priority.
 */
using System.Windows.Threading;

namespace MelmeFen.Utils
{
    public static class DispatcherTimerFactory
    {
        public static IDispatcherTimer CreateTimer(DispatcherPriority priority = DispatcherPriority.Background)
        {
            return PritenoConfig.IsOffice
                       ? (IDispatcherTimer)new WinFormsTimer()
                       : new WpfTimer(priority);
        }
    }
}
