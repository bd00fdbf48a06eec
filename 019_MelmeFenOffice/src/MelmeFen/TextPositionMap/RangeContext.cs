/*
 * Snapshot of a range's Start and End; FromRange copies the two integers, so later changes to the
 * range do not alter it.
 */
using ManagedOffice;

namespace MelmeFen.TextPositionMaps
{
    public class RangeContext
    {
        public int Start { get; set; }
        public int End { get; set; }

        public static RangeContext FromRange(ManagedRange rng)
        {
            return new RangeContext
            {
                Start = rng.Start,
                End = rng.End
            };
        }
    }
}
