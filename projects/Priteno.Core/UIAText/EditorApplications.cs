using UIAutomationClient;

namespace UIAText
{
    /// <summary>
    /// Scrivener's editor; the application's main window is kept beside it.
    /// </summary>
    internal class ScrivenerApplication : UIAApplication
    {
        internal ScrivenerApplication(UIATextEditorInfo editor, IUIAutomationElement appWindow) : base(editor)
        {
            AppWindow = appWindow;
        }

        public IUIAutomationElement AppWindow { get; }
    }

    /// <summary>
    /// A Qt editor (OpenOffice); its differences are keyed on <see cref="AutomationCommon.EditorType.OpenOffice"/> in UIAApplication.
    /// </summary>
    internal class QtApplication : UIAApplication
    {
        internal QtApplication(UIATextEditorInfo editor) : base(editor)
        {
        }
    }

    /// <summary>
    /// A Windows RichEdit control; its differences are keyed on <see cref="AutomationCommon.EditorType.RichEdit"/> in UIAApplication.
    /// </summary>
    internal class RichEditApplication : UIAApplication
    {
        internal RichEditApplication(UIATextEditorInfo editor) : base(editor)
        {
        }
    }
}
