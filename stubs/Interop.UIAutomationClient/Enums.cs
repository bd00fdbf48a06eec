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
        TextUnit_Paragraph = 4,
    }

    public enum TreeScope
    {
        TreeScope_Element = 1,
        TreeScope_Children = 2,
        TreeScope_Descendants = 4,
        TreeScope_Subtree = 7,
    }

    public enum StructureChangeType
    {
    }

    public enum AutomationElementMode
    {
        AutomationElementMode_None = 0,
    }

    public enum CoalesceEventsOptions
    {
        CoalesceEventsOptions_Enabled = 1,
    }

    public enum ConnectionRecoveryBehaviorOptions
    {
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
