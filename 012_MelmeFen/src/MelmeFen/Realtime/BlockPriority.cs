namespace MelmeFen.Realtime
{
    public enum BlockPriority
    {
        Critical = -2, // the block the user is editing
        High = -1,
        Normal = 0, // Used at the end of a bulk change - we want the highest priority ones checked first in that case,
        Low = 1,
        Medium = Normal // 019's name for the rank of a re-check of the whole document
    }
}
