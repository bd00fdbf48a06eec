/*
 * StartTimer returns a DebugTime that records a name and the UTC start time; End has an empty
 * body.
 */
using System;

namespace MelmeFen.HighlightsOverlay
{
	internal class DebugTimer
	{
		public DebugTime StartTimer(string name)
		{
			return new DebugTime(name);
		}
	}

	internal class DebugTime
	{
		private readonly string _name;
		private readonly DateTime _started;

		public DebugTime(string name)
		{
			_name = name;
			_started = DateTime.UtcNow;
		}

		public void End()
		{
		}
	}
}
