/*
 * Exposes each highlight of a HighlightOverlayElement to UI Automation as its own child peer. The
 * peer subscribes to the owner's HighlightsUpdated event when it is constructed, and drops its
 * cached children whenever that event fires.
 */
using MelmeFen.Highlights;
using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;

namespace MelmeFen.HighlightsOverlay
{
    internal class HighlightOverlayElementAutomationPeer : FrameworkElementAutomationPeer
    {
        private readonly HighlightOverlayElement _owner;

        public HighlightOverlayElementAutomationPeer(HighlightOverlayElement owner)
            : base(owner)
        {
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));
            _owner.HighlightsUpdated += OnHighlightsUpdated;
        }

        /// <summary>
        /// Builds one new HighlightAutomationPeer per entry in the owner's Highlights, in the
        /// owner's order, each time the children are requested.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();
            foreach (HighlightPosition position in _owner.Highlights)
            {
                children.Add(new HighlightAutomationPeer(position));
            }
            return children;
        }

        private void OnHighlightsUpdated(object sender, EventArgs e)
        {
            // Clearing the cache makes the automation layer call GetChildrenCore again, so clients
            // see the current highlight list.
            ResetChildrenCache();
        }
    }
}
