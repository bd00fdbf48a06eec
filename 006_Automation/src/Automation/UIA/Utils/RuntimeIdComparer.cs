/*
 * Compares runtime ID arrays element by element; hashing by length keeps equal arrays in the same
 * bucket. Arguments must not be null.
 */
using System.Collections.Generic;
using System.Linq;

namespace UIAText.Utils
{
    public class RuntimeIdComparer : EqualityComparer<int[]>
    {
        public static RuntimeIdComparer Default { get; } = new RuntimeIdComparer();

        public override bool Equals(int[] x, int[] y)
        {
            return x.SequenceEqual(y);
        }

        public override int GetHashCode(int[] obj)
        {
            return obj.Length;
        }
    }
}
