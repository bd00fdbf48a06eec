using GalaSoft.MvvmLight;

namespace BrideDor.ViewModels
{
    /// <summary>The report shown in the sidebar.</summary>
    public class SidebarViewModel : ObservableObject
    {
        private string _reportTitle;

        public string ReportTitle
        {
            get => _reportTitle;
            set => Set(ref _reportTitle, value);
        }
    }
}
