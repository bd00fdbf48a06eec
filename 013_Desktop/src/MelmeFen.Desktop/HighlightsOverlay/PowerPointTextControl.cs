/*
 * Wraps a UIA text control whose rectangle is normally taken from its control-view parent. Table
 * cells, with control type DataItem or HeaderItem, keep the base bounding element and get no
 * parent and no bounds handler. Other controls refresh the document's tracked ranges on each
 * debounced bounds change.
 */
using System;
using UIAText;
using UIAutomationClient;

namespace MelmeFen.HighlightsOverlay
{
    public class PowerPointTextControl : UIATextEditor
    {
        private readonly IUIAutomationElement? _parent;

        public PowerPointTextControl(UIAApplication application, UIATextEditorInfo info)
            : base(application, info)
        {
            ControlType = info.ElementInfo.ControlType;

            if (!IsTableCell)
            {
                _parent = GetParent();

                BoundsChangedDebounced += OnBoundsChangedDebounced;
            }
        }

        public int ControlType { get; }

        public bool IsTableCell => ControlType is UIA_ControlTypeIds.UIA_DataItemControlTypeId
            or UIA_ControlTypeIds.UIA_HeaderItemControlTypeId;

        public override IUIAutomationElement BoundingElement
        {
            get
            {
                if (IsTableCell)
                {
                    return base.BoundingElement;
                }

                // Falls back to the base element when no parent was found.
                return _parent ?? base.BoundingElement;
            }
        }

        [CalnoVex.LogAndIgnoreException]
        private void OnBoundsChangedDebounced(object sender, EventArgs e)
        {
            Application.Document.RefreshTrackedRanges();
        }

        private IUIAutomationElement? GetParent()
        {
            return UIA.ControlViewWalker.GetParentElement(Element);
        }
    }
}
