using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Views.Sidebar
{
    /// <summary>
    /// The reports panel's results: the title and the tags of the last report run by the DataContext's AnalysisVM (an
    /// AnalysisViewModelBase: SidebarVM.ReportTitle, SdkTags), read again each time the sidebar shows. Framed unless <see cref="UseFlat"/>.
    /// </summary>
    public partial class WaSidebar
    {
        public WaSidebar()
        {
            InitializeComponent();
            IsVisibleChanged += (s, e) => Tags.GetBindingExpression(ItemsControl.ItemsSourceProperty)?.UpdateTarget();
        }

        public bool UseFlat
        {
            get => BorderThickness == new Thickness(0);
            set => BorderThickness = new Thickness(value ? 0 : 1);
        }
    }
}
