/*
 * Sorts document tag view models either by range start or by precedence. Precedence puts shorter
 * spans first and, at equal length, the later end first, so spans 5–8 and 10–13 come out as 10–13,
 * then 5–8.
 */
using System.Collections.Generic;
using System.Linq;

using MelmeFen.Office;

namespace MelmeFen.ViewModels.Tags
{
    public static class Extensions
    {
        /// <summary>
        /// Orders by start.
        /// </summary>
        public static IEnumerable<T> OrderByStart<T>(this IEnumerable<T> source, bool canGetRangeEndpoints)
            where T : DocTagViewModel
        {
            // When endpoints can be read, OrderBy fetches each start once as a key; otherwise
            // RangeStartComparer compares whole ranges.
            if (canGetRangeEndpoints)
            {
                return source.OrderBy(x => x.Range.GetStart());
            }
            else
            {
                return source.OrderBy(x => x.Range, RangeStartComparer.Instance);
            }
        }

        /// <summary>
        /// Orders by precedence: length (ascending), end pos (descending).
        /// </summary>
        public static IEnumerable<T> OrderByPrecedence<T>(this IEnumerable<T> source)
            where T : DocTagViewModel =>
                source.OrderBy(x => x.EndPos - x.StartPos)
                      .ThenByDescending(x => x.EndPos);
    }
}
