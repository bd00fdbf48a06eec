/*
 * Hands out highlight colors. For each report and category pair, a color is taken from the overlay
 * palette in order of first request and remembered, so later calls get the same color. Table color
 * indexes map to a fixed array and to an underline style. Realtime color strings are parsed as
 * HTML colors, with a fixed fallback. The remembered assignments sit in one static dictionary that
 * all callers share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media;
using MelmeFen.Office;
using Color = System.Drawing.Color;

namespace MelmeFen.Highlights
{
	public static class HighlightPalette
	{
		/// <summary>
		/// The outer key is the report name and the inner key is the category, with null stored as
		/// "none"; no shown code ever removes an entry.
		/// </summary>
		private static readonly Dictionary<string, Dictionary<string, Color>> HighlightsByReport = new Dictionary<string, Dictionary<string, Color>>();

		private const bool _demoColors = false;

		private static int counter;

		public static Color[] PaletteForOverlay = new[]
		{
			Color.FromArgb(5679356),
			Color.FromArgb(16407118),
			Color.FromArgb(16437603),
			Color.FromArgb(16239475),
			Color.FromArgb(10543570),
			Color.FromArgb(12701858),
		};

		public static Color[] Palette = new[]
		{
			Color.FromArgb(11261181),
			Color.FromArgb(16625063),
			Color.FromArgb(16640167),
			Color.FromArgb(16239475),
			Color.FromArgb(10543570),
			Color.FromArgb(12701858),
		};

		private static readonly Color[] ColorsForTables = {
			Color.Transparent,
			Color.FromArgb(16738148),
			Color.FromArgb(3001981),
			Color.FromArgb(7645900),
			Color.FromArgb(11689650),
			Color.FromArgb(15912808),
			Color.FromArgb(11269585),
			Color.FromArgb(16772021),
			Color.FromArgb(11987687),
			Color.FromArgb(14199256),
		};

		private static readonly Color[] ColorsForTablesForOverlay =
		{
			Color.Transparent,
			Color.FromArgb(16407118),
			Color.FromArgb(3001981),
			Color.FromArgb(5679356),
			Color.FromArgb(11689650),
			Color.FromArgb(16437603),
			Color.FromArgb(11269585),
			Color.FromArgb(16772021),
			Color.FromArgb(11987687),
			Color.FromArgb(14199256),
		};

		/// <summary>
		/// A new category gets the palette index equal to the number of categories the report
		/// already has, modulo 6. For example, the seventh distinct category (Count 6) wraps back
		/// to index 0. "allconsistency" always gets index 0 and is never recorded.
		/// </summary>
		public static Color GetColor(string report, string category)
		{
			if (report == "allconsistency")
			{
				return PaletteForOverlay[0];
			}

			if (!HighlightsByReport.TryGetValue(report, out var highlightsOfReport))
			{
				highlightsOfReport = new Dictionary<string, Color>();
				HighlightsByReport[report] = highlightsOfReport;
			}

			if (!highlightsOfReport.TryGetValue(category ?? "none", out var color))
			{
				color = PaletteForOverlay[highlightsOfReport.Count % PaletteForOverlay.Length];
				highlightsOfReport[category ?? "none"] = color;
			}

			return color;
		}

		public static RangeUnderlineStyle GetUnderlineForTables(int colorNdx)
		{
			// Indexes 6 through 9 get a double underline; every other index, including 0 and
			// values out of range, gets a single one.
			return colorNdx >= 6 && colorNdx <= 9
				? RangeUnderlineStyle.Double
				: RangeUnderlineStyle.Single;
		}

		public static Color GetColorForTables(int colorNdx)
		{
			// Index 0 and anything above 9 return white rather than the Transparent entry at slot
			// 0; a negative index reaches the array lookup and throws.
			return colorNdx == 0 || colorNdx > 9 ? Color.White : ColorsForTablesForOverlay[colorNdx];
		}

		public static Color GetRealtimeColor(string realtimeColor)
		{
			// Null, empty and unparseable strings all end at the RGB(86,168,252) fallback, because
			// the parse exception is swallowed.
			if (!string.IsNullOrEmpty(realtimeColor))
			{
				try
				{
					return ColorTranslator.FromHtml(realtimeColor);
				}
				catch { }
			}

			return Color.FromArgb(86, 168, 252);
		}
	}
}
