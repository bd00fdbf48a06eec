using UIAutomationClient;

namespace UIAText
{
    public delegate void UIAAutomationEventHandler(IUIAutomationElement sender, int eventId);

    public delegate void UIAPropertyChangedEventHandler(IUIAutomationElement sender, int propertyId, object newValue);

    public delegate void UIAStructureChangedEventHandler(IUIAutomationElement sender, StructureChangeType changeType, int[] runtimeId);
}
