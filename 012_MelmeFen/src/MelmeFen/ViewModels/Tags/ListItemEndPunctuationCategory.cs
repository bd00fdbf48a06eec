using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using MelmeFen.Realtime;


namespace MelmeFen.ViewModels.Tags
{
    public class ListItemEndPunctuationCategory : ListConsistencyCategory
    {
        // These indexes are determined once, from the first valid tag whose suggestions and urls lists have the
        // same length and identify both a "no punctuation" option and a "period" option.
        private static int _noPunctuationIndex;
        private static int _periodIndex;
        private static bool _consistencyIndexesInitialized;

        public ListItemEndPunctuationCategory(IDocumentList list) : base(list)
        {
        }

        protected override void CorrectTag(ConsistencyTagViewModel tag, int targetConsistencyIndex, bool sendUserAction)
        {
            base.CorrectTag(tag, AdjustTargetConsistencyIndex(tag, targetConsistencyIndex), sendUserAction);
        }

        protected override bool ComputeHasInconsistencies(System.ComponentModel.CollectionChangeEventArgs validTagsChange)
        {
            var tags = ValidTags;
            if (!_consistencyIndexesInitialized && tags.Count > 0)
            {
                InitializeConsistencyIndexes(tags[0]);
            }

            if (_consistencyIndexesInitialized)
            {
                return !IsEndPunctuationConsistent(tags);
            }
            else
            {
                return base.ComputeHasInconsistencies(validTagsChange);
            }
        }

        private int AdjustTargetConsistencyIndex(ConsistencyTagViewModel tag, int targetConsistencyIndex)
        {
            if (IsInPenultimateItem(tag) && IsTagTextAndOrOr(tag))
            {
                return tag.CurrentConsistencyIndex;
            }
            else if (_consistencyIndexesInitialized &&
                     IsInLastItem(tag) &&
                     targetConsistencyIndex != _noPunctuationIndex &&
                     targetConsistencyIndex != _periodIndex)
            {
                return _periodIndex;
            }

            return targetConsistencyIndex;
        }

        // These are the rules:
        //
        //   * Ignore the tag inside the penultimate item of the list if its text is "and" or "or".
        //   * Set aside the tag inside the last item of the list.
        //
        //   * All remaining tags must have the same consistency index, denoted as commonIndex.
        //   * If the set-aside last tag is of no punctuation, then commonIndex must be of no punctuation too.
        //   * Otherwise, if there is a set-aside last tag, it must be of period and commonIndex must not be of
        //     no punctuation.
        private bool IsEndPunctuationConsistent(IReadOnlyList<ConsistencyTagViewModel> tags)
        {
            if (tags.Count < 2)
            {
                return true;
            }

            var localCopyOfTags = tags.ToList();

            // Remove penultimate tag with text 'and' or 'or' if it's inside the penultimate item.

            var penultimateTag = localCopyOfTags.Find(x => IsInPenultimateItem(x));
            if (penultimateTag != null && IsTagTextAndOrOr(penultimateTag))
            {
                localCopyOfTags.Remove(penultimateTag);
            }

            // Remove last tag if it's inside the last item.

            var lastTag = localCopyOfTags.Find(x => IsInLastItem(x));
            if (lastTag != null)
            {
                localCopyOfTags.Remove(lastTag);
            }

            // Check if all remaining tags have the same consistency index.

            // variables here start with 'x'
            if (TryGetSingleCommonConsistencyIndex(localCopyOfTags, out var xCommonConsistencyIndex))
            {
                // variables here start with 'y'
                if (lastTag != null)
                {
                    var yLastTagConsistencyIndex = lastTag.CurrentConsistencyIndex;

                    if (yLastTagConsistencyIndex == _noPunctuationIndex)
                    {
                        return xCommonConsistencyIndex == _noPunctuationIndex;
                    }
                    else
                    {
                        return yLastTagConsistencyIndex == _periodIndex &&
                               xCommonConsistencyIndex != _noPunctuationIndex;
                    }
                }

                return true;
            }
            else
            {
                // no remaining tags, or tags with different consistency indexes
                return false;
            }
        }

        private bool TryGetSingleCommonConsistencyIndex(IReadOnlyList<ConsistencyTagViewModel> tags, out int commonIndex)
        {
            if (tags.Count > 0)
            {
                var firstConsistencyIndex = tags[0].CurrentConsistencyIndex;
                foreach (var tag in tags.Skip(1))
                {
                    if (tag.CurrentConsistencyIndex != firstConsistencyIndex)
                    {
                        commonIndex = -1;
                        return false;
                    }
                }

                commonIndex = firstConsistencyIndex;
                return true;
            }
            else
            {
                commonIndex = -1;
                return false;
            }
        }

        private static void InitializeConsistencyIndexes(ConsistencyTagViewModel tag)
        {
            if (_consistencyIndexesInitialized)
            {
                return;
            }

            var suggestions = tag.Tag.Suggestions;
            var urls = tag.Tag.Urls;
            if (suggestions != null &&
                urls != null &&
                suggestions.Count == urls.Count)
            {
                _noPunctuationIndex = urls.FindIndex(x => x.Equals("No punctuation",
                                                                   StringComparison.OrdinalIgnoreCase));
                if (_noPunctuationIndex == -1)
                {
                    _noPunctuationIndex = suggestions.FindIndex(x => x.TrimEnd(';', ',', '.') == x);
                    if (_noPunctuationIndex == -1)
                    {
                        return;
                    }
                }

                _periodIndex = urls.FindIndex(x => x.Equals("Period",
                                                            StringComparison.OrdinalIgnoreCase));
                if (_periodIndex == -1)
                {
                    _periodIndex = suggestions.FindIndex(x => x.EndsWith(".",
                                                                         StringComparison.OrdinalIgnoreCase));
                    if (_periodIndex == -1)
                    {
                        return;
                    }
                }

                _consistencyIndexesInitialized = true;
            }
        }

        private static bool IsTagTextAndOrOr(ConsistencyTagViewModel tag)
        {
            var text = tag.Text;
            return text == "and" || text == "or";
        }

        private static bool IsInPenultimateItem(ConsistencyTagViewModel tag)
        {
            return DistanceToEndOfList(tag) == 1;
        }

        private static bool IsInLastItem(ConsistencyTagViewModel tag)
        {
            return DistanceToEndOfList(tag) == 0;
        }

        private static int? DistanceToEndOfList(ConsistencyTagViewModel tag)
        {
            var list = tag.Block?.List;
            if (list != null)
            {
                var blockIndex = list.IndexOf(tag.Block);
                if (blockIndex >= 0)
                {
                    return list.Blocks.Count - 1 - blockIndex;
                }
            }

            return null;
        }
    }
}
