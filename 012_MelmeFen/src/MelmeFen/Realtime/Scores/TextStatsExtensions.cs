/*
 * Reads the document word count and merges a stat list into a dictionary keyed by stat type.
 */
using System.Collections.Generic;

namespace MelmeFen.Realtime.Scores
{
	public static class TextStatsExtensions
	{
		public static int WordCount(this ApiTextStats self)
		{
			// A missing WordCount stat gives 0, and a fractional value is truncated.
			return (int) (self.GetDocumentStat("WordCount")?.Value ?? 0);
		}

		/// <summary>
		/// Mutates the current dictionary to merge the stats into it.
		/// </summary>
		public static void Merge(this Dictionary<string, ApiTextStat> self, IEnumerable<ApiTextStat> stats)
		{
			if (self == null || stats == null) return;

			foreach (var stat in stats)
			{
				var statType = stat.StatType;
				if (self.TryGetValue(statType, out var s))
				{
					s.Merge(stat);
				}
				else
				{
					// A new type is stored as a clone with its own values list, so later merges
					// into the dictionary leave the caller's stat unchanged.
					self.Add(statType, stat.Clone());
				}
			}
		}
	}
}
