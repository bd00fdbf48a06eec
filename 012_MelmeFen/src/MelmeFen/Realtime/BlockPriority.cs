namespace MelmeFen.Realtime
{
    public enum BlockPriority
    {
        Critical = -2, // the block the user is editing
        High = -1,
        Normal = 0, // Used at the end of a bulk change - we want the highest priority ones checked first in that case,
        Low = 1,
        Medium = Normal,
        Zero = Normal,
        One = Low,
        NormalHigh = Normal,
        AllBlockChecks = Low,
        Removed = High
    }
}
