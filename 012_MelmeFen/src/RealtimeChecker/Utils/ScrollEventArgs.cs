/*
 * Holds one optional IsIntermediate flag; the static Empty instance passes no argument, so it
 * stays null.
 */
namespace MelmeFen.Utils
{
    public class ScrollEventArgs
    {
        public static readonly ScrollEventArgs Empty = new ScrollEventArgs();

        public ScrollEventArgs(bool? isIntermediate = null)
        {
            IsIntermediate = isIntermediate;
        }

        public bool? IsIntermediate { get; }
    }
}
