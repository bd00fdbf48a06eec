/*
 * Rounds a double to the nearest int, with halves going away from zero: 2.5 gives 3 and -2.5 gives
 * -3.
 */
namespace MS.Internal
{
    internal static class DoubleUtil
    {
        public static int DoubleToInt(double val)
        {
            if (0 < val)
            {
                return (int)(val + 0.5);
            }
            
            return (int)(val - 0.5);
        }
    }
}
