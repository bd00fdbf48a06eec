/*
 * Helpers for the tags of a check. RemoveCollidedTags thins an ascending-sorted array by dropping
 * a tag that overlaps the last kept one, unless the two mix informational and other tags or
 * overlap is allowed. UpdateOverlappingLevels then gives nesting levels to tags that share text.
 * The category helpers treat TERM_INFORMATION as informational, the report allconsistency as
 * consistency, and help ids with the two style-guide prefixes as style-guide tags.
 * TagPriorityComparer orders tags by a fixed rank built from these.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelmeFen.Realtime
{
    public static class TagUtils
    {
        public const MelmeFen.Office.RangeUnderlineStyle DefaultUnderlineStyle = MelmeFen.Office.RangeUnderlineStyle.Single;

        /// <summary>
        /// When backward, the walk starts at the end; otherwise it starts at the front. Each tag is
        /// compared only with the last tag kept, so in a collision the tag met first wins. Backward
        /// results are inserted at the front, which keeps ascending order. Example, backward: A 0
        /// to 5 and B 3 to 8, both plain; B is kept first, A's end 5 reaches B's start 3, so A is
        /// dropped.
        /// </summary>
        public static IExtendedDocTag[] RemoveCollidedTags(IExtendedDocTag[] ascSortedTags, bool backward = true)
        {
            var result = new List<IExtendedDocTag>();

            void addItem(IExtendedDocTag tag)
            {
                if (backward)
                {
                    result.Insert(0, tag);
                }
                else
                {
                    result.Add(tag);
                }
            }

            bool boundaryCheck(int n)
            {
                if (backward)
                {
                    return n >= 0;
                }
                else
                {
                    return n < ascSortedTags.Length;
                }
            }

            // Positions are inclusive, so touching ends count as overlap. In the backward walk cur
            // starts earlier and overlaps when its end reaches the kept tag's start.
            bool isOverlapped(IExtendedDocTag cur, IExtendedDocTag prev)
            {
                if (backward)
                {
                    return cur.EndPos >= prev.StartPos;
                }

                return cur.StartPos <= prev.EndPos;
            }

            // True when exactly one of the two tags is informational.
            bool hasOneInformationTag(IExtendedDocTag a, IExtendedDocTag i)
            {
                return CompareTagCategory(a.Category, i.Category) != 0;
            }

            bool hasOneOverlappingTag(IExtendedDocTag a, IExtendedDocTag l)
            {
                return a.AllowOverlaps || l.AllowOverlaps || IsConsistencyTag(a) || IsConsistencyTag(l);
            }

            var startIndex = backward ? ascSortedTags.Length - 1 : 0;
            var increment = backward ? -1 : 1;

            var i = startIndex;

            int prevIndex = -1;

            while (boundaryCheck(i))
            {
                var tag = ascSortedTags[i];
                // ElementAtOrDefault returns null for the initial index -1 instead of throwing.
                var prevTag = ascSortedTags.ElementAtOrDefault(prevIndex);
                if (i == startIndex || prevTag == null)
                {
                    addItem(tag);
                    prevIndex = i;
                }
                else if (isOverlapped(tag, prevTag) == false || hasOneInformationTag(tag, prevTag) ||
                    hasOneOverlappingTag(tag, prevTag))
                {
                    addItem(tag);
                    prevIndex = i;
                }

                i += increment;
            }

            return result.ToArray();
        }

        /// <summary>
        /// Updates tag overlapping levels for tags, which will be rendered in one text element
        /// </summary>
        /// <param name="result">result array of tags sorted by starting index</param>
        /// <returns>the same array of tags, but with updated overlapping levels</returns>
        public static IExtendedDocTag[] UpdateOverlappingLevels(IExtendedDocTag[] result)
        {
            // Levels are reset first, so the result depends only on this array. tags holds the
            // open chain, and endPos is the end of the tag added last.
            Array.ForEach(result, t => { t.OverlappingLevel = 0; });
            if (result.Length > 1)
            {
                var tags = new List<IExtendedDocTag>(result.Take(1));
                var endPos = tags[0].EndPos;

                for (int i = 1, cnt = result.Length; i < cnt; i++)
                {
                    var currentTag = result[i];
                    if (currentTag.StartPos >= endPos)
                    {
                        // trim the list until its last element intersects currentTag
                        while (tags.Count > 0)
                        {
                            var lastTag = tags[tags.Count - 1];
                            if (lastTag.EndPos > currentTag.StartPos)
                            {
                                break;
                            }

                            tags.RemoveAt(tags.Count - 1);
                        }
                    }
                    else
                    {
                        // An overlapping tag raises the levels of the chain from the top down,
                        // stopping after a tag whose predecessor already sits more than one level
                        // above it. Example: A 0 to 10, B 2 to 5, C 3 to 4. B makes A level 1; C
                        // then lifts B to 1 and A to 2, and C stays at 0.
                        for (var j = tags.Count - 1; j >= 0; j--)
                        {
                            var tag = tags[j];
                            if (j >= 1 && tags[j - 1].OverlappingLevel - tag.OverlappingLevel > 1)
                            {
                                tag.OverlappingLevel++;
                                break;
                            }

                            tag.OverlappingLevel++;
                        }
                    }

                    tags.Add(currentTag);
                    endPos = currentTag.EndPos;
                }
            }

            return result;
        }

        public static int CompareTagCategory(string a, string b)
        {
            // Gives 1 when only a is informational, -1 when only b is, and 0 otherwise.
            return Math.Sign(
                (IsInformationalTag(a) ? 1 : 0) - (IsInformationalTag(b) ? 1 : 0)
            );
        }

        public static bool IsStyleGuideTag(this IExtendedDocTag tag)
        {
            return IsSimpleStyleGuideTag(tag) || IsAdvancedStyleGuideTag(tag);
        }

        public static bool IsSimpleStyleGuideTag(this IExtendedDocTag tag)
        {
            // A null HelpId counts as not a style-guide tag; the prefix checks are ordinal, so
            // case must match.
            return tag.HelpId?.StartsWith("SSG_", StringComparison.Ordinal) ?? false;
        }

        public static bool IsAdvancedStyleGuideTag(this IExtendedDocTag tag)
        {
            return tag.HelpId?.StartsWith("STYLE_GUIDE_", StringComparison.Ordinal) ?? false;
        }

        private static int ComparePriority(IExtendedDocTag x, IExtendedDocTag y)
        {
            return GetPriority(x) - GetPriority(y);
        }

        /// <summary>
        /// Ranks informational tags 3, allconsistency 2, grammarheavy 1 and everything else 0. The
        /// category check comes first, so an informational tag keeps rank 3 whatever its report.
        /// </summary>
        private static int GetPriority(IExtendedDocTag tag)
        {
            if (IsInformationalTag(tag.Category))
            {
                return 3;
            }

            switch (tag.Report)
            {
                case "allconsistency":
                    return 2;
                case "grammarheavy":
                    return 1;
                default:
                    return 0;
            }
        }

        private static bool IsInformationalTag(string category)
        {
            return category == "TERM_INFORMATION";
        }

        private static bool IsConsistencyTag(IExtendedDocTag tag)
        {
            return tag.Report == "allconsistency";
        }

        /// <summary>
        /// Orders by ascending rank, so informational tags sort last; comparing a grammarheavy tag
        /// with an allconsistency one gives 1 - 2 = -1.
        /// </summary>
        public static IComparer<IExtendedDocTag> TagPriorityComparer { get; } =
            Comparer<IExtendedDocTag>.Create(ComparePriority);
    }
}
