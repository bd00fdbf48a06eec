namespace MelmeFen.Realtime
{
    public enum BlockPriority
    {
        Critical = -2, // the block the user is editing
        High = -1,
        Normal = 0, // Used at the end of a bulk change - we want the highest priority ones checked first in that case,
        Low = 1,
        Medium = Normal, // 019's name for the rank of a re-check of the whole document
        // 013's desktop wrappers' names, ranked as their twins: UIADocumentWrapper queues a changed or removed block at
        // Zero and a block of a whole-document check at One; IA2DocumentWrapper at NormalHigh and AllBlockChecks, and a
        // block marked changed at Removed (UIADocumentWrapper's (BlockPriority)(-1))
        Zero = Normal,
        One = Low,
        NormalHigh = Normal,
        AllBlockChecks = Low,
        Removed = High
    }
}
