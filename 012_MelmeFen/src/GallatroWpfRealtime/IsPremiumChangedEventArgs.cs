/*
 * Event data carrying the old and new nullable premium flags, so a change from or to null can be
 * represented.
 */
namespace MelmeFen
{
    public class IsPremiumChangedEventArgs
    {
        public IsPremiumChangedEventArgs(bool? oldValue, bool? newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public bool? OldValue { get; set; }

        public bool? NewValue { get; set; }
    }
}
