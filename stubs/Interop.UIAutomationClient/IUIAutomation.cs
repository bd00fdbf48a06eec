// Stand-in for IUIAutomation and IUIAutomation6 of UIAutomationClient (UIAutomationClient.h). The methods stand in Windows'
// vtable order; a slot that the code does not call keeps a parameterless placeholder named after it (prefix "_"), so the later
// slots stay right. IUIAutomation6 repeats the slots of IUIAutomation and of IUIAutomation2 to 5 before its own, as COM interop
// needs; the code uses no IUIAutomation2 to 5 by name, so they are not declared.
using System;
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    [ComImport, Guid("30CBE57D-D9D0-452A-AB13-7AC5AC4825EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomation
    {
        int CompareElements(IUIAutomationElement el1, IUIAutomationElement el2);
        void _CompareRuntimeIds();
        IUIAutomationElement GetRootElement();
        IUIAutomationElement ElementFromHandle(IntPtr hwnd);
        void _ElementFromPoint();
        IUIAutomationElement GetFocusedElement();
        void _GetRootElementBuildCache();
        IUIAutomationElement ElementFromHandleBuildCache(IntPtr hwnd, IUIAutomationCacheRequest cacheRequest);
        void _ElementFromPointBuildCache();
        IUIAutomationElement GetFocusedElementBuildCache(IUIAutomationCacheRequest cacheRequest);
        IUIAutomationTreeWalker CreateTreeWalker(IUIAutomationCondition pCondition);
        IUIAutomationTreeWalker ControlViewWalker { get; }
        void _get_ContentViewWalker();
        void _get_RawViewWalker();
        void _get_RawViewCondition();
        void _get_ControlViewCondition();
        void _get_ContentViewCondition();
        IUIAutomationCacheRequest CreateCacheRequest();
        void _CreateTrueCondition();
        void _CreateFalseCondition();
        IUIAutomationCondition CreatePropertyCondition(int propertyId, [MarshalAs(UnmanagedType.Struct)] object value);
        void _CreatePropertyConditionEx();
        IUIAutomationCondition CreateAndCondition(IUIAutomationCondition condition1, IUIAutomationCondition condition2);
        IUIAutomationCondition CreateAndConditionFromArray([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UNKNOWN)] IUIAutomationCondition[] conditions);
        void _CreateAndConditionFromNativeArray();
        IUIAutomationCondition CreateOrCondition(IUIAutomationCondition condition1, IUIAutomationCondition condition2);
        void _CreateOrConditionFromArray();
        void _CreateOrConditionFromNativeArray();
        IUIAutomationCondition CreateNotCondition(IUIAutomationCondition condition);
        void AddAutomationEventHandler(int eventId, IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationEventHandler handler);
        void RemoveAutomationEventHandler(int eventId, IUIAutomationElement element, IUIAutomationEventHandler handler);
        void _AddPropertyChangedEventHandlerNativeArray();
        void AddPropertyChangedEventHandler(IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationPropertyChangedEventHandler handler, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] propertyArray);
        void RemovePropertyChangedEventHandler(IUIAutomationElement element, IUIAutomationPropertyChangedEventHandler handler);
        void _AddStructureChangedEventHandler();
        void _RemoveStructureChangedEventHandler();
        void AddFocusChangedEventHandler(IUIAutomationCacheRequest cacheRequest, IUIAutomationFocusChangedEventHandler handler);
        void _RemoveFocusChangedEventHandler();
        void RemoveAllEventHandlers();
        void _IntNativeArrayToSafeArray();
        void _IntSafeArrayToNativeArray();
        void _RectToVariant();
        void _VariantToRect();
        void _SafeArrayToRectNativeArray();
        void _CreateProxyFactoryEntry();
        void _get_ProxyFactoryMapping();
        void _GetPropertyProgrammaticName();
        void _GetPatternProgrammaticName();
        void _PollForPotentialSupportedPatterns();
        void _PollForPotentialSupportedProperties();
        void _CheckNotSupported();
        void _get_ReservedNotSupportedValue();
        void _get_ReservedMixedAttributeValue();
        IUIAutomationElement ElementFromIAccessible(IAccessible accessible, int childId);
    }

    [ComImport, Guid("AAE072DA-29E3-413D-87A7-192DBF81ED10"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomation6 : IUIAutomation
    {
        new int CompareElements(IUIAutomationElement el1, IUIAutomationElement el2);
        new void _CompareRuntimeIds();
        new IUIAutomationElement GetRootElement();
        new IUIAutomationElement ElementFromHandle(IntPtr hwnd);
        new void _ElementFromPoint();
        new IUIAutomationElement GetFocusedElement();
        new void _GetRootElementBuildCache();
        new IUIAutomationElement ElementFromHandleBuildCache(IntPtr hwnd, IUIAutomationCacheRequest cacheRequest);
        new void _ElementFromPointBuildCache();
        new IUIAutomationElement GetFocusedElementBuildCache(IUIAutomationCacheRequest cacheRequest);
        new IUIAutomationTreeWalker CreateTreeWalker(IUIAutomationCondition pCondition);
        new IUIAutomationTreeWalker ControlViewWalker { get; }
        new void _get_ContentViewWalker();
        new void _get_RawViewWalker();
        new void _get_RawViewCondition();
        new void _get_ControlViewCondition();
        new void _get_ContentViewCondition();
        new IUIAutomationCacheRequest CreateCacheRequest();
        new void _CreateTrueCondition();
        new void _CreateFalseCondition();
        new IUIAutomationCondition CreatePropertyCondition(int propertyId, [MarshalAs(UnmanagedType.Struct)] object value);
        new void _CreatePropertyConditionEx();
        new IUIAutomationCondition CreateAndCondition(IUIAutomationCondition condition1, IUIAutomationCondition condition2);
        new IUIAutomationCondition CreateAndConditionFromArray([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UNKNOWN)] IUIAutomationCondition[] conditions);
        new void _CreateAndConditionFromNativeArray();
        new IUIAutomationCondition CreateOrCondition(IUIAutomationCondition condition1, IUIAutomationCondition condition2);
        new void _CreateOrConditionFromArray();
        new void _CreateOrConditionFromNativeArray();
        new IUIAutomationCondition CreateNotCondition(IUIAutomationCondition condition);
        new void AddAutomationEventHandler(int eventId, IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationEventHandler handler);
        new void RemoveAutomationEventHandler(int eventId, IUIAutomationElement element, IUIAutomationEventHandler handler);
        new void _AddPropertyChangedEventHandlerNativeArray();
        new void AddPropertyChangedEventHandler(IUIAutomationElement element, TreeScope scope, IUIAutomationCacheRequest cacheRequest, IUIAutomationPropertyChangedEventHandler handler, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] propertyArray);
        new void RemovePropertyChangedEventHandler(IUIAutomationElement element, IUIAutomationPropertyChangedEventHandler handler);
        new void _AddStructureChangedEventHandler();
        new void _RemoveStructureChangedEventHandler();
        new void AddFocusChangedEventHandler(IUIAutomationCacheRequest cacheRequest, IUIAutomationFocusChangedEventHandler handler);
        new void _RemoveFocusChangedEventHandler();
        new void RemoveAllEventHandlers();
        new void _IntNativeArrayToSafeArray();
        new void _IntSafeArrayToNativeArray();
        new void _RectToVariant();
        new void _VariantToRect();
        new void _SafeArrayToRectNativeArray();
        new void _CreateProxyFactoryEntry();
        new void _get_ProxyFactoryMapping();
        new void _GetPropertyProgrammaticName();
        new void _GetPatternProgrammaticName();
        new void _PollForPotentialSupportedPatterns();
        new void _PollForPotentialSupportedProperties();
        new void _CheckNotSupported();
        new void _get_ReservedNotSupportedValue();
        new void _get_ReservedMixedAttributeValue();
        new IUIAutomationElement ElementFromIAccessible(IAccessible accessible, int childId);
        void _ElementFromIAccessibleBuildCache();
        // IUIAutomation2
        void _get_AutoSetFocus();
        void _put_AutoSetFocus();
        uint ConnectionTimeout { get; set; }
        uint TransactionTimeout { get; set; }
        // IUIAutomation3
        void _AddTextEditTextChangedEventHandler();
        void _RemoveTextEditTextChangedEventHandler();
        // IUIAutomation4
        void _AddChangesEventHandler();
        void _RemoveChangesEventHandler();
        // IUIAutomation5
        void _AddNotificationEventHandler();
        void _RemoveNotificationEventHandler();
        // IUIAutomation6
        void _CreateEventHandlerGroup();
        void _AddEventHandlerGroup();
        void _RemoveEventHandlerGroup();
        ConnectionRecoveryBehaviorOptions ConnectionRecoveryBehavior { get; set; }
        CoalesceEventsOptions CoalesceEvents { get; set; }
    }
}
