// Stand-in for the UIA_*Ids constants of UIAutomationClient (UIAutomationClient.h): the pattern, property, control type
// and text attribute ids that the code names, with Windows' values.
namespace UIAutomationClient
{
    public static class UIA_PatternIds
    {
        public const int UIA_TextPatternId = 10014;
        public const int UIA_TextPattern2Id = 10024;
    }

    public static class UIA_PropertyIds
    {
        public const int UIA_BoundingRectanglePropertyId = 30001;
        public const int UIA_ProcessIdPropertyId = 30002;
        public const int UIA_ControlTypePropertyId = 30003;
        public const int UIA_NamePropertyId = 30005;
        public const int UIA_HasKeyboardFocusPropertyId = 30008;
        public const int UIA_AutomationIdPropertyId = 30011;
        public const int UIA_ClassNamePropertyId = 30012;
        public const int UIA_IsControlElementPropertyId = 30016;
        public const int UIA_IsPasswordPropertyId = 30019;
        public const int UIA_NativeWindowHandlePropertyId = 30020;
        public const int UIA_FrameworkIdPropertyId = 30024;
        public const int UIA_IsRangeValuePatternAvailablePropertyId = 30033;
        public const int UIA_IsValuePatternAvailablePropertyId = 30043;
        public const int UIA_ValueIsReadOnlyPropertyId = 30046;
        public const int UIA_RangeValueValuePropertyId = 30047;
        public const int UIA_ScrollVerticalScrollPercentPropertyId = 30055;
        public const int UIA_IsLegacyIAccessiblePatternAvailablePropertyId = 30090;
        public const int UIA_ProviderDescriptionPropertyId = 30107;
    }

    public static class UIA_ControlTypeIds
    {
        public const int UIA_EditControlTypeId = 50004;
        public const int UIA_ImageControlTypeId = 50006;
        public const int UIA_ScrollBarControlTypeId = 50014;
        public const int UIA_DataItemControlTypeId = 50029;
        public const int UIA_DocumentControlTypeId = 50030;
        public const int UIA_WindowControlTypeId = 50032;
        public const int UIA_HeaderItemControlTypeId = 50035;
        public const int UIA_PaneControlTypeId = 50033;
    }

    public static class UIA_TextAttributeIds
    {
        public const int UIA_IsReadOnlyAttributeId = 40015;
    }
}
