/*
 * Adapts the Hannover editor into the application model: it offers no inline assistant, creates
 * Hannover-specific window and document objects, and counts as alive only while the base check
 * passes and the editor still answers a state query.
 */
using PRITENOTextObjectModel;
using AutomationCommon;
using AppAccessible = ManagedIAccessible2.Accessible;
using Accessible2 = ManagedIAccessible2.Accessible2;
using Text = ManagedIAccessible2.AccessibleText;
using ManagedIAccessible2;

namespace IA2Text
{
    internal class HannoverApplication : IA2Application
    {
        public HannoverApplication(Accessible2Info editor, EditorInfo editorInfo) : base(editor, editorInfo)
        {
        }

        public override bool SupportsInlineAssistant => false;

        protected override bool IsAliveCore()
        {
            if (!base.IsAliveCore())
            {
                return false;
            }
            // A state query that returns no value means the editor accessible no longer responds.
            return ((AppAccessible)Editor).GetState(0).HasValue;
        }

        protected override IA2Window CreateWindow()
        {
            return new HannoverWindow(Editor, this);
        }

        protected override IA2Document CreateDocument()
        {
            return new HannoverDocument(Editor, this);
        }
    }
}
