/*
 * Creates a UI Automation client with event coalescing, connection recovery and fixed timeouts,
 * and trims Word paragraph ranges so they begin where their text does. FixParagraphStart reads the
 * range's editor type, span and text, and moves the start only for Word.
 */
using UIAutomationClient;

using log4net;
using AutomationCommon;

namespace UIAText
{
    public static class UIAHelper
    {
        public static IUIAutomation6 CreateAutomation()
        {
            IUIAutomation6 automation = new CUIAutomation8() as IUIAutomation6;
            automation.CoalesceEvents = CoalesceEventsOptions.CoalesceEventsOptions_Enabled;
            automation.ConnectionRecoveryBehavior = ConnectionRecoveryBehaviorOptions.ConnectionRecoveryBehaviorOptions_Enabled;
            // Both timeouts are in milliseconds: 2 seconds to connect and 5 seconds per
            // transaction.
            automation.ConnectionTimeout = 2000;
            automation.TransactionTimeout = 5000;

            return automation;
        }

        public static void FixParagraphStart(UIARange para, out int paraStartOffset)
        {
            EditorType editorType = para.Application.EditorType;
            if (editorType == EditorType.Word)
            {
                // A Word range whose span exceeds its text length is shifted by the gap. For
                // example, Start 10, End 25 and text length 12 give diff 15 and offset 3, which
                // goes to MoveStart. Other editors, or equal lengths, report 0.
                int diff = para.End  - para.Start;
                int textLen = para.Text.Length;
                if (textLen < diff)
                {
                    paraStartOffset = diff - textLen;
                    para.MoveStart(paraStartOffset);
                    return;
                }
            }

            paraStartOffset = 0;
        }
    }
}
