using System.Windows;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>The window that shows a suggestion's popup at a point of the screen.</summary>
    public interface IPopupWindow
    {
        void ShowPopup(DocTagViewModel docTagViewModel, System.Drawing.Point point);
    }
}
