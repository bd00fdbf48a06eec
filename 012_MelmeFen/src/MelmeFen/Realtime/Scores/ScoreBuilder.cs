/*
 * Turns issue counts into dashboard scores from 1 to 100 and computes Flesch-Kincaid readability
 * values. GetDashboardScore scores each category and leaves terminology null unless it is
 * requested. It then sets Overall to the rounded average of the scores that are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelmeFen.Realtime.Scores
{
	public static class ScoreBuilder
	{
		public static DashboardScore GetDashboardScore(int wordCount, int grammar, int spelling, int style, int terms, bool careAboutTerms)
		{
			// The score is ceil(h/(h+count)*100) with h = words/75. For example, 750 words gives h
			// = 10: 10 issues score 50 and 0 issues score 100. Empty text scores 100.
			Func<int, int> calcScore = (count) =>
			{
				if (wordCount == 0)
					return 100;
				var halfScore = wordCount / 75.0;
				return (int) Math.Ceiling((halfScore / (halfScore + count)) * 100);
			};

			var score = new DashboardScore()
			{
				Grammar = calcScore(grammar),
				Spelling = calcScore(spelling),
				Style = calcScore(style),
				Terminology = careAboutTerms ? (int?) calcScore(terms) : null,
			};

			score.Overall = score.OverallScore();
			return score;
		}

		public static double FleschKincaidGradeLevel(int numberOfWords, int numberOfSentences, int numberOfSyllables)
		{
			// Zero words and sentences give NaN, which maps to 0. Zero sentences with some words
			// gives infinity, which is returned as is; reading ease has no guard at all.
			var grade = 0.39 * ((double) numberOfWords / (double) numberOfSentences) + 11.8 * ((double) numberOfSyllables / (double) numberOfWords) - 15.59;
			return double.IsNaN(grade) ? 0
				: grade;
		}

		public static double FleschKincaidReadingEase(int numberOfWords, int numberOfSentences, int numberOfSyllables)
		{
			return 206.835 - 1.015 * ((double) numberOfWords / (double) numberOfSentences) - 84.6 * ((double) numberOfSyllables / (double) numberOfWords);
		}
	}

	public class DashboardScore
	{
		public int? Grammar { get; set; }
		public int? Terminology { get; set; }
		public int? Spelling { get; set; }
		public int? Style { get; set; }
		public int? Overall { get; set; }

		public int? OverallScore()
		{
			// Math.Round rounds halves to even, so an average of 82.5 gives 82. The result is null
			// only when every score is null.
			var scores = new List<int?>() { Grammar, Style, Spelling, Terminology }.Where(x => x.HasValue).Select(x => x!.Value).ToArray();
			if (!scores.Any())
				return null;
			var avg = scores.Average();
			return (int) Math.Round(avg);
		}
	}
}
