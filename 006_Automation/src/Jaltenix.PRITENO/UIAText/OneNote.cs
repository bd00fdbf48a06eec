/*
 * Supplies an application and document for one editor whose document range can go stale. The
 * document keeps the document range it was created with and, once that range reads as empty,
 * resets itself and fetches a fresh range from the text pattern.
 */
using MethodBoundaryAspect.Fody.Attributes;
using PRITENOTextObjectModel;
using System.Runtime.CompilerServices;

namespace UIAText
{
    internal class OneNoteApplication : UIAApplication
    {
        internal OneNoteApplication(UIATextEditorInfo editor) : base(editor) { }

        protected override UIADocument CreateDocument(UIAutomationClient.IUIAutomationTextPattern textPattern, UIAutomationClient.IUIAutomationElement editor)
            => new OneNoteDocument(textPattern, editor, this);
    }

    // OneNote requires a new DocumentRange to be fetched each time because the document changes to a pseudo-memory stream if not focused.
    internal class OneNoteDocument : UIADocument
    {
        /// <summary>
        /// Kept only to detect staleness; it is replaced after each reset.
        /// </summary>
        private UIAutomationClient.IUIAutomationTextRange _docRange;

        internal OneNoteDocument(UIAutomationClient.IUIAutomationTextPattern textPattern, UIAutomationClient.IUIAutomationElement editor, UIAApplication application)
            : base(textPattern, editor, application)
        {
            _docRange = textPattern.DocumentRange;
        }

        [UIAOperation]
        public override void ResetIfInvalid() => ResetIfInvalidCore();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private new void ResetIfInvalidCore()
        {
            if (_docRange.IsEmpty())
            {
                // Reset runs before the range is fetched again, so the new range comes from the
                // text pattern after the reset.
                Reset();
                _docRange = TextPattern.DocumentRange;
            }
        }
    }
}
