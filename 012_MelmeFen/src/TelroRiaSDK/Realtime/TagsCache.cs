/*
 * Caches check results per text and tag type under a single lock, stamping each entry with the UTC
 * time it was stored. Get returns the stored TagResult itself, and the removal methods delete tags
 * from the cached lists in place, so results handed out earlier see those removals too. Set
 * replaces any result already held for the same text and type.
 */
using System;
using System.Collections.Generic;
using MelmeFen.Utils;

namespace MelmeFen.Realtime
{
    internal class TagsCache
    {
        public TagResult Get(string text, TagType tagType)
        {
            lock (_cache)
            {
                // A miss on either the text or the tag type returns null.
                if (_cache.TryGetValue(text, out var dict) && dict.TryGetValue(tagType, out var cached))
                {
                    return cached.Tags;
                }

                return null;
            }
        }

        public void Set(string key, TagType tagType, TagResult value)
        {
            lock (_cache)
            {
                if (!_cache.TryGetValue(key, out var dict))
                {
                    dict = new Dictionary<TagType, CachedTag>();
                    _cache[key] = dict;
                }

                _cache[key][tagType] = new CachedTag(value);
            }
        }

        public void Clear()
        {
            lock (_cache)
            {
                _cache.Clear();
            }
        }

        /// <summary>
        /// Removes each cached tag whose category and subcategory match and whose span in the
        /// cached text equals the word, ignoring case. The span is read as text elements with an
        /// inclusive end, so a tag at 4 to 7 reads 4 elements, and "Data" matches the word "data".
        /// The index walk runs backward so RemoveAt does not skip the tag after a removed one.
        /// </summary>
        public void RemoveWordFromCache(string highlightWord, string highlightCategory, string highlightSubcategory)
        {
            lock (_cache)
            {
                foreach (var cacheEntry in _cache)
                {
                    foreach (var tagResult in cacheEntry.Value)
                    {
                        var tags = tagResult.Value.Tags.Tags;
                        var tagsCount = tags.Count;

                        for (var tagIndex = tagsCount - 1; tagIndex >= 0; tagIndex--)
                        {
                            var tag = tags[tagIndex];

                            if (tag.Category == highlightCategory &&
                                tag.Subcategory == highlightSubcategory &&
                                cacheEntry.Key.SubstringByTextElements(tag.StartPos, tag.EndPos - tag.StartPos + 1)
                                             .ToLower() == highlightWord.ToLower())
                            {
                                tags.RemoveAt(tagIndex);
                            }
                        }
                    }
                }
            }
        }

        public void RemoveSimilarFromCache(IExtendedDocTag tag)
        {
            RemoveWordFromCache(tag.Text, tag.Category, tag.Subcategory);
        }

        /// <summary>
        /// Removes the instance itself and, when the tag has a HashId, every cached tag sharing
        /// that id, across all texts and tag types.
        /// </summary>
        public void RemoveFromCache(IExtendedDocTag tag)
        {
            lock (_cache)
            {
                foreach (var cacheEntry in _cache)
                {
                    foreach (var tagResult in cacheEntry.Value)
                    {
                        var tags = tagResult.Value.Tags.Tags;

                        tags.Remove(tag);

                        if (!string.IsNullOrEmpty(tag.HashId))
                        {
                            tags.RemoveAll(x => x.HashId == tag.HashId);
                        }
                    }
                }
            }
        }

        private readonly Dictionary<string, Dictionary<TagType, CachedTag>> _cache =
            new Dictionary<string, Dictionary<TagType, CachedTag>>();
    }

    public class TagResult
    {
        public TagResult(List<IExtendedDocTag> tags, Dictionary<string, Scores.ApiTextStat> stats)
        {
            Tags = tags;
            Stats = stats;
        }

        public List<IExtendedDocTag> Tags { get; }
        public Dictionary<string, Scores.ApiTextStat> Stats { get; }
    }

    internal class CachedTag
    {
        public CachedTag(TagResult promise)
        {
            TimeStamp = DateTime.UtcNow;
            Tags = promise;
        }

        public DateTime TimeStamp { get; set; }
        public TagResult Tags { get; set; }
    }
}
