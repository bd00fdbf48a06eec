/*
 * Application variant whose CreateDocument produces WordDocument instances, so its documents get
 * Word-specific paragraph range tracking.
 */
using UIAutomationClient;

namespace UIAText
{
    internal class WordApplication : UIAApplication
    {
        public WordApplication(UIATextEditorInfo editor) : base(editor)
        { }

        protected override UIADocument CreateDocument(IUIAutomationTextPattern textPattern, IUIAutomationElement editor)
        {
            return new WordDocument(textPattern, editor, this);
        }
    }
}
