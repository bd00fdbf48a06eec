// Stand-in for IUIAutomationElement of UIAutomationClient (UIAutomationClient.h). The methods stand in Windows' vtable
// order; a slot that the code does not call keeps a parameterless placeholder named after it (prefix "_"), so the later slots stay right.
using System;
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    [ComImport, Guid("D22108AA-8AC5-49A5-837B-37BBB3D7591E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationElement
    {
        void SetFocus();
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
        int[] GetRuntimeId();
        IUIAutomationElement FindFirst(TreeScope scope, IUIAutomationCondition condition);
        void _FindAll();
        IUIAutomationElement FindFirstBuildCache(TreeScope scope, IUIAutomationCondition condition, IUIAutomationCacheRequest cacheRequest);
        void _FindAllBuildCache();
        IUIAutomationElement BuildUpdatedCache(IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCurrentPropertyValue(int propertyId);
        void _GetCurrentPropertyValueEx();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCachedPropertyValue(int propertyId);
        void _GetCachedPropertyValueEx();
        void _GetCurrentPatternAs();
        void _GetCachedPatternAs();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCurrentPattern(int patternId);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCachedPattern(int patternId);
        void _GetCachedParent();
        void _GetCachedChildren();
        int CurrentProcessId { get; }
        void _get_CurrentControlType();
        string CurrentLocalizedControlType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void _get_CurrentAcceleratorKey();
        void _get_CurrentAccessKey();
        int CurrentHasKeyboardFocus { get; }
        void _get_CurrentIsKeyboardFocusable();
        void _get_CurrentIsEnabled();
        string CurrentAutomationId { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentClassName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void _get_CurrentHelpText();
        void _get_CurrentCulture();
        void _get_CurrentIsControlElement();
        void _get_CurrentIsContentElement();
        void _get_CurrentIsPassword();
        void _get_CurrentNativeWindowHandle();
        void _get_CurrentItemType();
        int CurrentIsOffscreen { get; }
        void _get_CurrentOrientation();
        void _get_CurrentFrameworkId();
        void _get_CurrentIsRequiredForForm();
        void _get_CurrentItemStatus();
        tagRECT CurrentBoundingRectangle { get; }
        void _get_CurrentLabeledBy();
        void _get_CurrentAriaRole();
        void _get_CurrentAriaProperties();
        void _get_CurrentIsDataValidForForm();
        void _get_CurrentControllerFor();
        void _get_CurrentDescribedBy();
        void _get_CurrentFlowsTo();
        void _get_CurrentProviderDescription();
        int CachedProcessId { get; }
        int CachedControlType { get; }
        void _get_CachedLocalizedControlType();
        string CachedName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void _get_CachedAcceleratorKey();
        void _get_CachedAccessKey();
        void _get_CachedHasKeyboardFocus();
        void _get_CachedIsKeyboardFocusable();
        void _get_CachedIsEnabled();
        string CachedAutomationId { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CachedClassName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void _get_CachedHelpText();
        void _get_CachedCulture();
        void _get_CachedIsControlElement();
        void _get_CachedIsContentElement();
        int CachedIsPassword { get; }
        IntPtr CachedNativeWindowHandle { get; }
        void _get_CachedItemType();
        void _get_CachedIsOffscreen();
        void _get_CachedOrientation();
        string CachedFrameworkId { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void _get_CachedIsRequiredForForm();
        void _get_CachedItemStatus();
        tagRECT CachedBoundingRectangle { get; }
        void _get_CachedLabeledBy();
        void _get_CachedAriaRole();
        void _get_CachedAriaProperties();
        void _get_CachedIsDataValidForForm();
        void _get_CachedControllerFor();
        void _get_CachedDescribedBy();
        void _get_CachedFlowsTo();
        string CachedProviderDescription { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
