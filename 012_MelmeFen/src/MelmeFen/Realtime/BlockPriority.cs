namespace MelmeFen.Realtime
{
    public enum BlockPriority
    {
        High = -1,
        Normal = 0, // Used at the end of a bulk change - we want the highest priority ones checked first in that case,
        Low = 1
    }
}
