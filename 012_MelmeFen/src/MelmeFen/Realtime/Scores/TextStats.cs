using System;
using System.Collections.Generic;
using System.Linq;

namespace MelmeFen.Realtime.Scores
{
	/// <summary>
	/// This should be a readonly class. The Api mutates in places right now.
	/// </summary>
	public class ApiTextStats
	{
		public ApiTextStats()
		{
			ForDocument = new Dictionary<string, ApiTextStat>();
			ByParagraph = new List<Dictionary<string, ApiTextStat>>();
		}

		public ApiTextStats(List<ApiTextStat> forDocument, List<List<ApiTextStat>> byParagraph)
		{
			ForDocument = forDocument?.ToDictionary(s => s.StatType) ?? new Dictionary<string, ApiTextStat>();
			ByParagraph = byParagraph?.Select(l => l.ToDictionary(s => s.StatType)).ToList() ?? new List<Dictionary<string, ApiTextStat>>();
		}

		public Dictionary<string, ApiTextStat> ForDocument { get; }
		public List<Dictionary<string, ApiTextStat>> ByParagraph { get; }

		public ApiTextStat GetDocumentStat(string type) => GetStatsForType(ForDocument, type);

		private static ApiTextStat GetStatsForType(Dictionary<string, ApiTextStat> dict, string type)
		{
			return dict.TryGetValue(type, out var stat)
				? stat
				: null;
		}
	}

	/// <summary>
	/// This should be a readonly class. The Api mutates in places right now.
	/// </summary>
	public class ApiTextStat
	{
		public ApiTextStat(string statType, IEnumerable<double> values, string[] realtimeTagsCategories)
		{
			StatType = statType;
			Values = values?.ToList() ?? new List<double>();
			RealtimeTagsCategories = realtimeTagsCategories ?? Array.Empty<string>();
		}

		public string[] RealtimeTagsCategories { get; }

		public string StatType { get; }
		public List<double> Values { get; }

		/// <summary>
		/// The single value of the stat, or 0 when there is not exactly one value.
		/// e.g. for word count, flesch-kincaid
		/// </summary>
		public double Value => Values.Count == 1 ? Values[0] : 0;

		/// <summary>
		/// Merges in another stat of the same StatType
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentException"></exception>
		public void Merge(ApiTextStat other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));
			else if (other.StatType != StatType)
				throw new ArgumentException("StatType mismatch", nameof(other));

			if (Values.Count > 1 || other.Values.Count > 1 || StatType == "SentenceLength")
			{
				Values.AddRange(other.Values);
			}
			else
			{
				if (Values.Count == 0)
				{
					Values.Add(other.Value);
				}
				else
				{
					Values[0] += other.Value;
				}
			}
		}

		public ApiTextStat Clone() => new(StatType, Values, RealtimeTagsCategories);

		public ApiTextStat WithValue(double value) => new(StatType, new[] { value }, RealtimeTagsCategories);
	}
}
