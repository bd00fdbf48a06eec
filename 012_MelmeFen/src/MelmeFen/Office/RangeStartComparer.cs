/*
 * Orders Office ranges by where they start, comparing the start endpoints of their underlying text
 * ranges; the shared Instance can be passed to sorts.
 */
using PRITENOTextObjectModel;
using System.Collections.Generic;

namespace MelmeFen.Office
{
	public class RangeStartComparer : Comparer<IOfficeRange>
	{
		public static RangeStartComparer Instance { get; } = new RangeStartComparer();

		public override int Compare(IOfficeRange x, IOfficeRange y)
		{
			return x.GetRange().CompareEndpoints(RangeEndpoint.Start, y.GetRange(), RangeEndpoint.Start);
		}
	}
}
