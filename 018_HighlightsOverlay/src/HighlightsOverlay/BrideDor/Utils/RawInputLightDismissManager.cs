/*
 * Feeds raw-input left and right mouse-button presses into LightDismissManager's dismiss check.
 * Handlers are attached on registration and detached when unregistering. Each press is dispatched
 * on Element's dispatcher at Send priority, and presses are skipped while Element is null.
 */
using PRITENO.UI;
using MelmeFen.Utils;
using System.Windows.Threading;

namespace BrideDor.Utils
{
    public class RawInputLightDismissManager : LightDismissManager
    {
        protected override void OnElementRegistered()
        {
            RawInputManager.Current.MouseLeftButtonDown += OnMouseDown;
            RawInputManager.Current.MouseRightButtonDown += OnMouseDown;
        }

        protected override void OnElementUnregistering()
        {
            RawInputManager.Current.MouseLeftButtonDown -= OnMouseDown;
            RawInputManager.Current.MouseRightButtonDown -= OnMouseDown;
        }

        private void OnMouseDown(object sender, RawInputMouseEventArgs e) => Element?.Dispatcher.BeginInvoke(() =>
        {
            base.OnMouseDown(e.ScreenLocation);
        }, DispatcherPriority.Send);
    }
}
