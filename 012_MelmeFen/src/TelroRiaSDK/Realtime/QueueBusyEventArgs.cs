/*
 * Carries a callback, so each handler reads the check percentage at the moment it asks rather than
 * a value fixed when the event was raised.
 */
using System;

namespace MelmeFen.Realtime
{
    public class QueueBusyEventArgs
    {
        private readonly Func<double> _getCheckPercentage;

        internal QueueBusyEventArgs(Func<double> getCheckPercentage)
        {
            _getCheckPercentage = getCheckPercentage;
        }

        public double GetCheckPercentage()
        {
            return _getCheckPercentage();
        }
    }
}
