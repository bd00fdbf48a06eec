using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using MelmeFen.Highlights;

namespace MelmeFen.HighlightsOverlay
{
    /// <summary>
    /// Exposes one highlight of the overlay to UI Automation: a custom element at the highlight's screen position.
    /// </summary>
    internal class HighlightAutomationPeer : AutomationPeer
    {
        private readonly HighlightPosition _position;

        public HighlightAutomationPeer(HighlightPosition position)
        {
            _position = position ?? throw new ArgumentNullException(nameof(position));
        }

        protected override Rect GetBoundingRectangleCore() => _position.AbsolutePosition;

        protected override bool IsOffscreenCore() => _position.AbsolutePosition.IsEmpty;

        protected override Point GetClickablePointCore() =>
            new Point(_position.AbsolutePosition.Left + _position.AbsolutePosition.Width / 2, _position.AbsolutePosition.Top + _position.AbsolutePosition.Height / 2);

        protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.Custom;

        protected override string GetLocalizedControlTypeCore() => "highlight";

        protected override string GetClassNameCore() => nameof(HighlightAutomationPeer);

        protected override string GetNameCore() => "Highlight";

        protected override List<AutomationPeer> GetChildrenCore() => null;

        public override object GetPattern(PatternInterface patternInterface) => null;

        protected override string GetAcceleratorKeyCore() => string.Empty;

        protected override string GetAccessKeyCore() => string.Empty;

        protected override string GetAutomationIdCore() => string.Empty;

        protected override string GetHelpTextCore() => string.Empty;

        protected override string GetItemStatusCore() => string.Empty;

        protected override string GetItemTypeCore() => string.Empty;

        protected override AutomationPeer GetLabeledByCore() => null;

        protected override AutomationOrientation GetOrientationCore() => AutomationOrientation.None;

        protected override bool HasKeyboardFocusCore() => false;

        protected override bool IsContentElementCore() => true;

        protected override bool IsControlElementCore() => true;

        protected override bool IsEnabledCore() => true;

        protected override bool IsKeyboardFocusableCore() => false;

        protected override bool IsPasswordCore() => false;

        protected override bool IsRequiredForFormCore() => false;

        protected override void SetFocusCore()
        {
        }
    }
}
