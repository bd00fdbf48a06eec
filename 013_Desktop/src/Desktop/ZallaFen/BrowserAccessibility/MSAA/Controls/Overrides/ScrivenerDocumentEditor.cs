/*
 * Makes an editor whose element class is "SCRDocumentEditSeparator" use its control-view parent as
 * the bounding element. Other editors keep the base bounding element, because Parent then stays
 * null.
 */
using MelmeFen.HighlightsOverlay;
using UIAutomationClient;
using UIAText;

namespace ZallaFen
{
    public class ScrivenerDocumentEditor : UIATextEditor
    {
        public ScrivenerDocumentEditor( UIAApplication application, UIATextEditorInfo info) : base(application, info)
        {
        }

        public override IUIAutomationElement BoundingElement
            =>  Parent != null ? Parent : base.BoundingElement;

        IUIAutomationElement Parent { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            if (this.ElementInfo.ClassName == "SCRDocumentEditSeparator")
            {
                Parent = GetParent();
            }

        }

        IUIAutomationElement GetParent()
        {
            // The control view walker skips elements that are not in the control view, so the
            // result can be a higher ancestor than the raw parent.
            return UIA.ControlViewWalker.GetParentElement(Element);
        }
    }
}
