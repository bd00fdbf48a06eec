using System.Windows;
using System.Windows.Automation.Peers;

namespace MelmeFen.Utils;

/// <summary>
/// Custom WindowAutomationPeer. Returns the given name to accessibility clients instead of the window name,
/// so that screen readers can see the popup dialog.
/// </summary>
internal class WindowAutomationPeerEx : WindowAutomationPeer
    {
        private readonly string _name;

        public WindowAutomationPeerEx(Window owner, string name) : base(owner)
        {
            _name = name;
        }
        
        protected override string GetNameCore()
        {
            return _name ?? string.Empty;
        }
    }
