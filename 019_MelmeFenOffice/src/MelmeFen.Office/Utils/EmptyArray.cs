/*
 * One shared, cached zero-length array for each element type T.
 */
namespace MelmeFen.Utils
{
    internal static class EmptyArray<T>
    {
        public static readonly T[] Value = new T[0];
    }
}
