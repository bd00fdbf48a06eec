/*
 * Describes one formatting span from the API: optional start and end offsets, a formatting kind,
 * and whichever list, heading, table or page details apply. Every value is nullable and defaults
 * to null, so fields that do not apply stay absent.
 */
namespace MelmeFen.Realtime.ApiClasses
{
	public class ApiTextFormatting
	{
		/// <summary>
		/// Every parameter is optional, so callers pass only the fields that matter for the given
		/// FormattingType.
		/// </summary>
		public ApiTextFormatting(int? start = null, int? end = null, FormattingTypeEnum? formattingType = null, int? listIndex = null, int? itemIndex = null, string headingStyle = null, string itemLabel = null, int? rowIndex = null, int? colIndex = null, int? pageNumberEnd = null)
		{
			Start = start;
			End = end;
			FormattingType = formattingType;
			ListIndex = listIndex;
			ItemIndex = itemIndex;
			HeadingStyle = headingStyle;
			ItemLabel = itemLabel;
			RowIndex = rowIndex;
			ColIndex = colIndex;
			PageNumberEnd = pageNumberEnd;
		}

		public int? ColIndex { get; set; }

		public int? RowIndex { get; set; }

		public string ItemLabel { get; set; }

		public string HeadingStyle { get; set; }

		public int? ItemIndex { get; set; }

		public int? ListIndex { get; set; }

		public int? PageNumberEnd { get; set; }

		public int? End { get; set; }

		public FormattingTypeEnum? FormattingType { get; set; }

		public int? Start { get; set; }

		/// <summary>
		/// No explicit numbers are given, so each member's integer value follows its declaration
		/// order.
		/// </summary>
		public enum FormattingTypeEnum
		{
			BlockIndent,
			Heading,
			ListItem,
			BulletedList,
			Footnote,
			TableCell,
			TableRow,
			Table,
			Character,
			Dialogue,
			SceneName,
			TOC,
			TOA,
			NumberedList
		}
	}
}
