// Stand-in for IUIAutomationCacheRequest, IUIAutomationTreeWalker and IUIAutomationCondition of UIAutomationClient
// (UIAutomationClient.h). The methods stand in Windows' vtable order; a slot that the code does not call keeps a
// parameterless placeholder named after it (prefix "_"), so the later slots stay right.
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    [ComImport, Guid("B32A92B5-BC25-4078-9C08-D7EE95C48E03"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationCacheRequest
    {
        void AddProperty(int propertyId);
        void AddPattern(int patternId);
        void _Clone();
        void _get_TreeScope();
        void _put_TreeScope();
        IUIAutomationCondition TreeFilter { get; set; }
        AutomationElementMode AutomationElementMode { get; set; }
    }

    [ComImport, Guid("4042C624-389C-4AFC-A630-9DF854A541FC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTreeWalker
    {
        IUIAutomationElement GetParentElement(IUIAutomationElement element);
        IUIAutomationElement GetFirstChildElement(IUIAutomationElement element);
        void _GetLastChildElement();
        IUIAutomationElement GetNextSiblingElement(IUIAutomationElement element);
        void _GetPreviousSiblingElement();
        IUIAutomationElement NormalizeElement(IUIAutomationElement element);
        void _GetParentElementBuildCache();
        void _GetFirstChildElementBuildCache();
        void _GetLastChildElementBuildCache();
        void _GetNextSiblingElementBuildCache();
        void _GetPreviousSiblingElementBuildCache();
        IUIAutomationElement NormalizeElementBuildCache(IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest);
    }

    [ComImport, Guid("352FFBA8-0973-437C-A61F-F64CAFD81DF9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationCondition
    {
    }
}
