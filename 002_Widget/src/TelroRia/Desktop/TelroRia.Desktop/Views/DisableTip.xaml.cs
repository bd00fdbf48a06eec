/*
 * A teaching tip control whose ImageVisibility property reads and writes the Visibility of its
 * Image element directly.
 */
using System.Windows.Controls;

namespace ZallaFen.Views
{
    public partial class DisableTip : PRITENO.UI.TeachingTip
    {
        public DisableTip()
        {
            InitializeComponent();
        }

        public System.Windows.Visibility ImageVisibility
        {
            get => Image.Visibility;
            set => Image.Visibility = value;
        }
    }
}
