/*
 * Reports a text editor's parent automation element as its bounding element, and falls back to the
 * base one when there is no parent.
 */
using FlaUI.Core.AutomationElements;
using MelmeFen.HighlightsOverlay;
using UIAText;

namespace MelmeFen.HighlightsOverlay
{
    public class PowerPointTextBox : UIATextEditor
    {
        private readonly AutomationElement _parent;

        public PowerPointTextBox(UIAApplication application, AutomationElement window) : base(application, window)
        {
            // The parent is read only once here, so the editor keeps returning it even if the tree
            // changes later.
            _parent = this.Element.Parent;
        }

        public override AutomationElement BoundingElement => _parent ?? base.BoundingElement;
    }
}
