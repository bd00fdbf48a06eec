using AutomationCommon;
using ManagedIAccessible2;
using System.Windows.Forms;

namespace IA2Text.Chrome
{
    internal partial class ObsidianWindow : IA2Window
    {
        private readonly Accessible2 _scroller;

        internal ObsidianWindow(Accessible2 editor, IA2Application application)
            : base(editor, application)
        {
            if (application.AccessibleInfo.HasClass("cm-content"))
            {
                _scroller = FindScroller();
            }
        }

        protected override bool GetActive()
        {
            if (IsHwndFocused)
            {
                // Obsidian does not act as the focus owner!
                return Accessible.HasState(AccessibleStates.Focused) ||
                    ( _scroller?.HasState(AccessibleStates.Focused) ?? false);
            }

            return false;
        }

        private Accessible2 FindScroller()
        {
            // There is a chance that getting the scroller early will yield null,
            // because the element appears to only have its attributes filled when it
            // finally gets focused...
            // This means that finding it lazily when needed would be better, but
            // I don't think the logic will ever be needed because Obsidian
            // does not behave like focused accessibles would:
            // The scroller will never be reported as the focus owner, so how would
            // we ever know that focus lies in the editor instead of the scroller?

            try
            {
                Accessible2 parent = Accessible.Parent;
                if (parent != null)
                {
                    var parentInfo = new Accessible2Info(parent);
                    if (parentInfo.HasClass("cm-scroller"))
                    {
                        return parent;
                    }
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
