// Stand-in for the enums and the tagRECT struct of UIAutomationClient (UIAutomationClient.h, UIAutomationCore.h), with Windows' values.
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    public enum TextPatternRangeEndpoint
    {
        TextPatternRangeEndpoint_Start = 0,
        TextPatternRangeEndpoint_End = 1,
    }

    public enum TextUnit
    {
        TextUnit_Character = 0,
        TextUnit_Format = 1,
        TextUnit_Word = 2,
        TextUnit_Line = 3,
        TextUnit_Paragraph = 4,
        TextUnit_Page = 5,
        TextUnit_Document = 6,
    }

    public enum TreeScope
    {
        TreeScope_None = 0,
        TreeScope_Element = 1,
        TreeScope_Children = 2,
        TreeScope_Descendants = 4,
        TreeScope_Parent = 8,
        TreeScope_Ancestors = 16,
        TreeScope_Subtree = 7,
    }

    public enum StructureChangeType
    {
        StructureChangeType_ChildAdded = 0,
        StructureChangeType_ChildRemoved = 1,
        StructureChangeType_ChildrenInvalidated = 2,
        StructureChangeType_ChildrenBulkAdded = 3,
        StructureChangeType_ChildrenBulkRemoved = 4,
        StructureChangeType_ChildrenReordered = 5,
    }

    public enum AutomationElementMode
    {
        AutomationElementMode_None = 0,
        AutomationElementMode_Full = 1,
    }

    public enum CoalesceEventsOptions
    {
        CoalesceEventsOptions_Disabled = 0,
        CoalesceEventsOptions_Enabled = 1,
    }

    public enum ConnectionRecoveryBehaviorOptions
    {
        ConnectionRecoveryBehaviorOptions_Disabled = 0,
        ConnectionRecoveryBehaviorOptions_Enabled = 1,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
