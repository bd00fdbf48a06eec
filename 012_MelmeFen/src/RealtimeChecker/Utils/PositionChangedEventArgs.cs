/*
 * Event data holding one optional IsIntermediate flag; the shared Empty instance passes no
 * argument, so it stays null.
 */
namespace MelmeFen.Utils
{
    public class PositionChangedEventArgs
    {
        public static readonly PositionChangedEventArgs Empty = new PositionChangedEventArgs();

        public PositionChangedEventArgs(bool? isIntermediate = null)
        {
            IsIntermediate = isIntermediate;
        }

        public bool? IsIntermediate { get; }
    }
}
