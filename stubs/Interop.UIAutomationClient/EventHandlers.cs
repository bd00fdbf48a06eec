// Stand-in for the event handler interfaces of UIAutomationClient (UIAutomationClient.h) that the code implements:
// UI Automation calls them back on a handler object that the code passes to IUIAutomation.Add*EventHandler.
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    [ComImport, Guid("146C3C17-F12E-4E22-8C27-F894B9B79C69"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationEventHandler
    {
        void HandleAutomationEvent(IUIAutomationElement sender, int eventId);
    }

    [ComImport, Guid("40CD37D4-C756-4B0C-8C6F-BDDFEEB13B50"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationPropertyChangedEventHandler
    {
        void HandlePropertyChangedEvent(IUIAutomationElement sender, int propertyId, [MarshalAs(UnmanagedType.Struct)] object newValue);
    }

    [ComImport, Guid("E81D1B4E-11C5-42F8-9754-E7036C79F054"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationStructureChangedEventHandler
    {
        void HandleStructureChangedEvent(IUIAutomationElement sender, StructureChangeType changeType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] runtimeId);
    }

    [ComImport, Guid("C270F6B5-5C69-4290-9745-7A7F97169468"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationFocusChangedEventHandler
    {
        void HandleFocusChangedEvent(IUIAutomationElement sender);
    }
}
