/*
 * Event data with no fields; the shared Empty instance avoids allocating one per notification.
 */
using System;
using MelmeFen.Realtime.Scores;

namespace MelmeFen.Realtime
{
    public class StatsChangedEventArgs : EventArgs
    {
        public StatsChangedEventArgs()
        {
        }

        public static readonly StatsChangedEventArgs Empty = new StatsChangedEventArgs();
    }
}
