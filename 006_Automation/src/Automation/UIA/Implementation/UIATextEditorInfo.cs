/*
 * Bundles the UI Automation objects and window handle that describe one text editor, so they can
 * be passed around as a single unit.
 */
using System;
using UIAutomationClient;

namespace UIAText
{
public class UIATextEditorInfo
    {
        public UIATextEditorInfo(IUIAutomation6 uia, AutomationElementInfo elementInfo, AutomationCommon.EditorInfo editorInfo, IntPtr parentWindowHandle)
        {
            this.UIA = uia;
            this.ElementInfo = elementInfo;
            // Element and TextPattern are read from elementInfo once, here in the constructor, so
            // elementInfo must not be null.
            this.Element = ElementInfo.Element;
            this.TextPattern = ElementInfo.TextPattern;
            this.EditorInfo = editorInfo;
            this.ParentWindowHandle = parentWindowHandle;
        }

        public IUIAutomation6 UIA { get; }

        public IUIAutomationElement Element { get; }

        public AutomationElementInfo ElementInfo { get; }

        public IUIAutomationTextPattern TextPattern { get; }

        public AutomationCommon.EditorInfo EditorInfo { get; }

        public IntPtr ParentWindowHandle { get; }
    }
}
