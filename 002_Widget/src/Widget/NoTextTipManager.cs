/*
 * Keeps at most one text-less tip per button. A click opens a tip or closes the current one, and
 * the pointer leaving the button closes it. The Closed event then forgets the tip, so the next
 * click builds a new one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using PRITENO.UI;

namespace ZallaFen.Widget
{
    public class NoTextTipManager
    {
        private readonly ButtonBase _target;
        
        private NoTextTip _tip;

        public NoTextTipManager(ButtonBase target)
        {
            _target = target ?? throw new System.ArgumentNullException(nameof(target));

            _target.MouseLeave += Target_MouseLeave;
        }

        public void HandleClick()
        {
            if (_tip is null)
            {
                var newTip = new NoTextTip
                {
                    Target = _target,
                    PreferredPlacement = ToolTipService.GetPlacement(_target) == PlacementMode.Left ? TeachingTipPlacementMode.Left : TeachingTipPlacementMode.Right,
                };
                
                newTip.IsOpen = true;

                // IsOpen is read back because opening can be refused. A tip that did not open is
                // dropped without handlers, so the next click tries again.
                if (newTip.IsOpen)
                {
                    _tip = newTip;
                    _tip.Opened += Tip_Opened;
                    _tip.Closed += Tip_Closed;
                }
            }
            else
            {
                _tip.IsOpen = false;
            }
        }

        private void Target_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_tip?.IsOpen == true)
            {
                _tip.IsOpen = false;
            }
        }

        private void Tip_Opened(object sender, System.EventArgs e)
        {
            // If the pointer left while the tip was still opening, MouseLeave found nothing open,
            // so the tip is closed here instead.
            if (!_target.IsMouseOver)
            {
                ((NoTextTip)sender).IsOpen = false;
            }
        }

        private void Tip_Closed(object sender, TeachingTipClosedEventArgs e)
        {
            // Only the tracked tip clears the field, so a late Closed from an earlier tip cannot
            // discard the current one.
            if (_tip == sender)
            {
                _tip = null;
            }
        }
    }
}
