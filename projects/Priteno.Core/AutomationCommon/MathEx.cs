namespace AutomationCommon
{
    /// <summary>
    /// Math helpers that <see cref="System.Math"/> lacks on .NET Framework.
    /// </summary>
    public static class MathEx
    {
        /// <summary>
        /// Limits a value to a range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="min">The lower bound.</param>
        /// <param name="max">The upper bound. When it is below <paramref name="min"/>, <paramref name="min"/> wins.</param>
        /// <returns><paramref name="min"/> if the value is below it, else <paramref name="max"/> if the value is above it, else the value.</returns>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max < min ? min : max;
            }

            return value;
        }
    }
}
