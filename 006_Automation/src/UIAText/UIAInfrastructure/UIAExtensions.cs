/*
 * Extension helpers over UI Automation text ranges, elements and the automation object, most of
 * them guarded by AT.VerifyAccess. Range tests read the sign of CompareEndpoints results. Offsets
 * come either from CompareEndpoints or, when the distance cannot be read directly, from the text
 * length of a cloned range that spans between the two points.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using AutomationCommon;
using PRITENOTextObjectModel;
using UIAutomationClient;

namespace UIAText
{
	public static class UIAExtensions
	{
		internal static void Collapse(this IUIAutomationTextRange range, TextPatternRangeEndpoint direction = TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start)
		{
			AT.VerifyAccess();

			// Moving End onto Start collapses to the start, and moving Start onto End collapses to
			// the end.
			if (direction == TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start)
			{
				range.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
			}
			else
			{
				range.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End);
			}
		}

		public static bool IsEmpty(this IUIAutomationTextRange range)
		{
			AT.VerifyAccess();

			// A range whose own start and end compare equal holds no text.
			return range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End) == 0;
		}

		public static void Dispose(this IUIAutomation automation)
		{
			AT.VerifyAccess();

			try
			{
				// Any exception is swallowed, so this never throws even if handler removal fails.
				automation.RemoveAllEventHandlers();
			}
			catch (Exception)
			{
				// ignored
			}
		}

		public static bool IsAlive(this IUIAutomationElement element)
		{
			try
			{
				if (element.IsAvailable() == false)
				{
					return false;
				}

				// An element with an empty bounding box counts as alive only if it reports being
				// offscreen. For example, a zero-size rectangle with IsOffscreen 1 returns true,
				// IsOffscreen 0 returns false, and an unreadable IsOffscreen also returns false.
				if (element.CurrentBoundingRectangle.ToRectangle().IsEmpty)
				{
					if (element.TryGetValue(x => x.CurrentIsOffscreen, out int isOffscreen))
					{
						if (Convert.ToBoolean(isOffscreen) == false)
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		internal static int MoveStart(this IUIAutomationTextRange range, int count, TextUnit unit = TextUnit.TextUnit_Character)
		{
			// Returns the number of units actually moved. A negative count moves the endpoint
			// backwards.
			return range.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, unit, count);
		}

		internal static int MoveEnd(this IUIAutomationTextRange range, int count, TextUnit unit = TextUnit.TextUnit_Character)
		{
			return range.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, unit, count);
		}

		internal static int GetStartRelativeTo(this IUIAutomationTextRange range, IUIAutomationTextRange targetRange, bool canGetDistance)
		{
			AT.VerifyAccess();

			if (canGetDistance)
			{
				return range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, targetRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
			}

			// The clone spans from the target's start up to this range's start, so its text length
			// is the character offset. For example, target "Hello world" with this range starting
			// at "world" gives 6.
			IUIAutomationTextRange tempStartRange = targetRange.Clone();
			tempStartRange.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
			return tempStartRange.GetText(-1).Length;
		}

		internal static int GetEndRelativeTo(this IUIAutomationTextRange range, IUIAutomationTextRange targetRange, bool canGetDistance)
		{
			AT.VerifyAccess();

			if (canGetDistance)
			{
				// This compares this range's end against the target's start, matching the fallback
				// below, which measures from the target's start.
				return range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, targetRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
			}

			IUIAutomationTextRange tempEndRange = targetRange.Clone();
			tempEndRange.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End);
			return tempEndRange.GetText(-1).Length;
		}

		internal static bool InRange(this IUIAutomationTextRange range, IUIAutomationTextRange other)
		{
			bool isInRange = false;

			// Containment is inclusive at both ends, so a range equal to the other counts as
			// inside it.
			if (range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, other, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) >= 0 &&
				range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, other, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End) <= 0)
			{
				isInRange = true;
			}

			return isInRange;
		}

		internal static bool Overlaps(this IUIAutomationTextRange range, IUIAutomationTextRange other)
		{
			// The comparisons are strict, so ranges that only touch, where one ends exactly where
			// the other starts, do not overlap.
			bool overlaps =
				range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, other, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End) < 0 &&
				range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, other, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) > 0;

			return overlaps;
		}

		internal static Rectangle[] GetBoundingRectanglesEx(this IUIAutomationTextRange range)
		{
			double[] rawRects = range.GetBoundingRectangles();
			if (rawRects == null)
			{
				return null;
			}

			// The raw array holds left, top, width and height in groups of four. Integer division
			// drops any trailing partial group, so 9 values give 2 rectangles. Convert.ToInt32
			// rounds halves to even, so 10.5 becomes 10.
			int rectCount = rawRects.Length / 4;
			Rectangle[] result = new Rectangle[rectCount];
			for (int i = 0; i < rectCount; i++)
			{
				int rawIndex = i * 4;
				result[i] = new Rectangle(
					Convert.ToInt32(rawRects[rawIndex + 0]),
					Convert.ToInt32(rawRects[rawIndex + 1]),
					Convert.ToInt32(rawRects[rawIndex + 2]),
					Convert.ToInt32(rawRects[rawIndex + 3]));
			}

			return result;
		}

		internal static string GetText(this IUIAutomationTextRange range, EditorInfo editorInfo)
		{
			// PowerPoint text is routed through PowerPointHelper. Every other editor gets the full
			// range text, with -1 meaning no length limit.
			if (editorInfo.Type == EditorType.PowerPoint)
			{
				return PowerPointHelper.GetText(range);
			}

			return range.GetText(-1);
		}
	}
}
