using System.Windows;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>The window that shows a suggestion's popup at a point of the screen.</summary>
    public interface IPopupWindow
    {
        /// <param name="point">Where it shows: a point of the screen, in device pixels.</param>
        void ShowPopup(DocTagViewModel docTagViewModel, System.Drawing.Point point);

        void Hide();

        bool IsMouseOver { get; }

        event DependencyPropertyChangedEventHandler IsVisibleChanged;
    }
}
