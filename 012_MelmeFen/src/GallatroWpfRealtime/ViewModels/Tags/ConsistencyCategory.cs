/*
 * Groups consistency tags and tracks whether the group's valid tags still share at least one
 * consistency index; when they share none, HasInconsistencies is true and
 * HasInconsistenciesChanged fires. Changes to the valid-tag collection and to any tag's
 * CurrentConsistencyIndex trigger a recompute of that flag and of the match counts, which come
 * from the first tag and are announced through MatchCountsUpdated. CorrectAll sets every valid tag
 * to one index inside a single undo context and recomputes once at the end, rather than once per
 * tag.
 */
using MelmeFen.Office;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MelmeFen.ViewModels.Tags
{
    public class ConsistencyCategory : TagGroup<ConsistencyTagViewModel>
    {
        /// <summary>
        /// Returned when there are no valid tags, so an empty group yields a zero count and
        /// therefore reports inconsistencies.
        /// </summary>
        private static readonly HashSet<int> EmptyCommonConsistencyIndexes = new HashSet<int>();

        public bool HasInconsistencies { get; private set; }

        public event EventHandler HasInconsistenciesChanged;

        private bool _correctAllInProgress;

        /// <summary>
        /// The popup is held open only while inconsistencies exist and at least one tag asks for
        /// it.
        /// </summary>
        public bool PopupShouldStayOpen => HasInconsistencies && Tags.Any(x => x.PopupShouldStayOpen);

        /// <summary>
        /// Cached intersection of the valid tags' index sets; null forces the next check to rebuild
        /// it from every valid tag.
        /// </summary>
        private HashSet<int> _commonConsistencyIndexes;

        internal event EventHandler<IReadOnlyList<int>> MatchCountsUpdated;

        /// <summary>
        /// Keeps the last result, and is left unchanged when the group has no tags.
        /// </summary>
        internal IReadOnlyList<int> CachedMatchCounts { get; private set; }

        internal void CorrectAll(int targetConsistencyIndex, ConsistencyTagViewModel sourceTag)
        {
            IOfficeRange sourceRange = sourceTag.Range;
            if (sourceRange == null)
            {
                return;
            }

            using (var app = sourceRange.GetRange()?.Application)
            {
                if (app == null)
                {
                    return;
                }

                using (app.OpenUndoContext("Correct All"))
                {
                    // Suppresses the per-tag recompute in OnTagPropertyChanged, so the state is
                    // evaluated once after all tags change.
                    _correctAllInProgress = true;
                    try
                    {
                        // Only the first tag that is corrected without throwing sends the user
                        // action; if a tag throws, the flag passes on to the next tag.
                        var sendUserAction = true;
                        foreach (ConsistencyTagViewModel tag in ValidTags)
                        {
                            // A failing tag is skipped silently so the rest of the group is still
                            // corrected.
                            try
                            {
                                CorrectTag(tag, targetConsistencyIndex, sendUserAction);
                                sendUserAction = false;
                            }
                            catch
                            {
                            }
                        }
                    }
                    finally
                    {
                        // Reset in finally so a throw cannot leave property-change updates
                        // switched off.
                        _correctAllInProgress = false;
                    }
                }

                try
                {
                    sourceRange.SelectEnd();
                }
                catch (Exception ex)
                {
                    CalnoVex.GlobalExceptionHandler.LogError(ex);
                }

                // A null change forces a full recompute of the intersection.
                UpdateHasInconsistencies(null);
                UpdateMatchCounts(null);
            }
        }

        protected virtual void CorrectTag(ConsistencyTagViewModel tag, int targetConsistencyIndex, bool sendUserAction)
        {
            tag.SetCurrentConsistencyIndex(targetConsistencyIndex, false, sendUserAction);
        }

        protected override void OnTagAdded(ConsistencyTagViewModel tag)
        {
            base.OnTagAdded(tag);

            tag.Group = this;
        }

        protected override void OnTagRemoved(ConsistencyTagViewModel tag)
        {
            base.OnTagRemoved(tag);

            tag.Group = null;
        }

        protected override void OnTagPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnTagPropertyChanged(sender, e);

            if (e.PropertyName == nameof(ConsistencyTagViewModel.CurrentConsistencyIndex) && !_correctAllInProgress)
            {
                UpdateHasInconsistencies(null);
                UpdateMatchCounts(null);
            }
        }

        protected override void OnValidTagsChanged(CollectionChangeEventArgs e)
        {
            base.OnValidTagsChanged(e);
            UpdateHasInconsistencies(e);
            UpdateMatchCounts(e);
        }

        /// <summary>
        /// With an Add and an existing cache, the new tag is intersected into the cached set. For
        /// example, cached {1,2} and a new tag with {2,3} give {2}, so the count is 1 and the
        /// result is false.
        /// </summary>
        protected virtual bool ComputeHasInconsistencies(CollectionChangeEventArgs validTagsChange)
        {
            if (_commonConsistencyIndexes != null
                && validTagsChange != null
                && validTagsChange.Action == CollectionChangeAction.Add)
            {
                var tag = (ConsistencyTagViewModel)validTagsChange.Element;
                _commonConsistencyIndexes.IntersectWith(tag.ConsistencyIndexes);
            }
            else
            {
                _commonConsistencyIndexes = ComputeCommonConsistencyIndexes();
            }

            return _commonConsistencyIndexes.Count == 0;
        }

        protected HashSet<int> ComputeCommonConsistencyIndexes()
        {
            var validTags = ValidTags;
            // Starts from the first tag's set and narrows it with each later tag. It stops early
            // once the set is empty, because further intersections cannot add indexes back.
            if (validTags.Count > 0)
            {
                var commonConsistencyIndexes = new HashSet<int>(validTags[0].ConsistencyIndexes);
                foreach (var tag in validTags.Skip(1))
                {
                    commonConsistencyIndexes.IntersectWith(tag.ConsistencyIndexes);
                    if (commonConsistencyIndexes.Count == 0)
                    {
                        break;
                    }
                }

                return commonConsistencyIndexes;
            }
            else
            {
                return EmptyCommonConsistencyIndexes;
            }
        }

        private void UpdateHasInconsistencies(CollectionChangeEventArgs validTagsChange)
        {
            // (Optimization) if 'validTagsChange' is '{action: Add, item: x}' and 'HasInconsistencies' is 'true', then HasInconsistencies remain untouched
            // because it will be still 'true' even after 'x' (or any other items) was added.
            // Similarly, if 'validTagsChange' is '{action: Remove, item: x}' and 'HasInconsistencies' is 'false', then HasInconsistencies remain untouched
            // because it will be still 'false' even after 'x' (or any other items) was removed.
            if (validTagsChange != null)
            {
                // Adding tags can only shrink the intersection and removing tags can only grow it,
                // which is why these cases return early.
                switch (validTagsChange.Action)
                {
                    case CollectionChangeAction.Add:
                        if (HasInconsistencies)
                        {
                            return;
                        }

                        break;
                    case CollectionChangeAction.Remove:
                        if (!HasInconsistencies)
                        {
                            // The flag stays false, but the cached intersection would now be too
                            // small, so it is dropped and the next check rebuilds it.
                            _commonConsistencyIndexes = null;
                            return;
                        }

                        break;
                }
            }

            var oldValue = HasInconsistencies;
            HasInconsistencies = ComputeHasInconsistencies(validTagsChange);
            if (HasInconsistencies != oldValue)
            {
                HasInconsistenciesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void UpdateMatchCounts(CollectionChangeEventArgs validTagsChange)
        {
            // The counts come from Tags[0] of all tags, not only the valid ones, and are skipped
            // when the group is empty.
            if (Tags.Count > 0)
            {
                CachedMatchCounts = Tags[0].CalculateMatchCounts(validTagsChange);
                MatchCountsUpdated?.Invoke(this, CachedMatchCounts);
            }
        }
    }
}
