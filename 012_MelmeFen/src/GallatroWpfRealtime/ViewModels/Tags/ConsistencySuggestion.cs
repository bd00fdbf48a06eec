/*
 * Represents one consistency alternative, identified by its index into the owning tag's Urls list,
 * and counts how many valid tags in the group currently use it. It also offers wrap-around
 * previous and next navigation among those tags. The owning tag creates these and pushes counts
 * in. MatchCount is either recomputed by scanning the group or adjusted by one on add and remove
 * notifications. A count above zero enables both navigation commands, which are notified whenever
 * that changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalaSoft.MvvmLight;
using MelmeFen.Office;

namespace MelmeFen.ViewModels.Tags
{
    public class ConsistencySuggestion : ObservableObject
    {
        private readonly ConsistencyTagViewModel _tag;

        private readonly int _index;

        /// <summary>
        /// Null until first calculated; CalculateMatchCount uses this to decide whether an
        /// incremental update is possible.
        /// </summary>
        private int? _matchCount;

        private DelegateCommand _goToPreviousCommand;

        private DelegateCommand _goToNextCommand;

        private bool _canNavigate;

        public ConsistencySuggestion(ConsistencyTagViewModel tag, int index)
        {
            _tag = tag;
            _index = index;
        }

        public string Text => _tag.Urls[_index].Url;

        public int MatchCount
        {
            get => _matchCount.GetValueOrDefault();
            internal set
            {
                // Clamps negatives, so a Remove that arrives when the count is already 0 leaves it
                // at 0.
                if (value < 0)
                {
                    value = 0;
                }

                // Only a real change notifies and re-evaluates navigation; the first assignment,
                // from null to 0, also counts as a change.
                if (_matchCount != value)
                {
                    _matchCount = value;
                    RaisePropertyChanged(nameof(MatchCount));
                    UpdateCanNavigate();
                }
            }
        }

        /// <summary>
        /// Created lazily; the CanNavigate setter only notifies commands that already exist.
        /// </summary>
        public System.Windows.Input.ICommand GoToPreviousCommand =>
            _goToPreviousCommand ?? (_goToPreviousCommand =
                new DelegateCommand(GoToPrevious, CanGoToPrevious));

        public System.Windows.Input.ICommand GoToNextCommand =>
            _goToNextCommand ?? (_goToNextCommand =
                new DelegateCommand(GoToNext, CanGoToNext));

        private enum NavigationDirection
        {
            Next,

            Previous
        }

        /// <summary>
        /// Takes the incremental path only when a change is given and a count already exists, and
        /// otherwise recounts fully. Add and Remove compare the changed tag's current index with
        /// this one, so a count of 2 and a removed tag on this index gives 1. Any other action,
        /// such as Refresh, recounts.
        /// </summary>
        internal int CalculateMatchCount(CollectionChangeEventArgs validTagsChange)
        {
            if (validTagsChange != null && _matchCount.HasValue)
            {
                // The changed element must be a ConsistencyTagViewModel.
                var changedTag = (ConsistencyTagViewModel)validTagsChange.Element;

                switch (validTagsChange.Action)
                {
                    case CollectionChangeAction.Add:
                        if (changedTag.CurrentConsistencyIndex == _index)
                        {
                            MatchCount++;
                        }

                        break;

                    case CollectionChangeAction.Remove:
                        if (changedTag.CurrentConsistencyIndex == _index)
                        {
                            MatchCount--;
                        }

                        break;

                    default:
                        HandleElementChange();
                        break;
                }

                return MatchCount;
            }

            HandleElementChange();
            return MatchCount;

            // Counts the valid tags in the owning tag's group whose current index equals this one;
            // with no group the count is 0.
            void HandleElementChange()
            {
                var count = 0;
                var allTags = _tag.Group?.ValidTags;
                if (allTags != null)
                {
                    for (int i = 0, n = allTags.Count; i < n; ++i)
                    {
                        if (allTags[i].CurrentConsistencyIndex == _index)
                        {
                            count++;
                        }
                    }
                }

                MatchCount = count;
            }
        }

        private void GoToPrevious(object obj)
        {
            // If the command parameter is a bool, it says whether to open the popup; anything else
            // means false.
            GoTo(NavigationDirection.Previous, (obj as bool?).GetValueOrDefault());
        }

        private bool CanGoToPrevious(object obj)
        {
            return CanNavigate;
        }

        private void GoToNext(object obj)
        {
            GoTo(NavigationDirection.Next, (obj as bool?).GetValueOrDefault());
        }

        private bool CanGoToNext(object obj)
        {
            return CanNavigate;
        }

        /// <summary>
        /// CanExecuteChanged is raised on both commands only when the value actually flips.
        /// </summary>
        private bool CanNavigate
        {
            get => _canNavigate;

            set
            {
                if (_canNavigate != value)
                {
                    _canNavigate = value;
                    _goToPreviousCommand?.RaiseCanExecuteChanged();
                    _goToNextCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        private void UpdateCanNavigate()
        {
            CanNavigate = MatchCount > 0;
        }

        private void GoTo(NavigationDirection direction, bool openPopup)
        {
            if (_tag.Group == null)
            {
                return;
            }

            // Tags sharing this alternative, in document order. If the owning tag is not among
            // them, IndexOf gives -1, so Next opens the first tag and Previous the last.
            var tags = _tag.Group.ValidTags
                .Where(x => x.CurrentConsistencyIndex == _index)
                .OrderByStart(_tag.Range.CanGetDistanceBetweenEndpoints)
                .ToList();
            var targetTagIndex = tags.IndexOf(_tag);
            // Wraps around: with 3 tags, Next from index 2 goes to 0 and Previous from 0 goes to
            // 2.
            switch (direction)
            {
                case NavigationDirection.Next:
                    targetTagIndex++;
                    if (targetTagIndex >= tags.Count)
                    {
                        targetTagIndex = 0;
                    }

                    break;
                case NavigationDirection.Previous:
                    targetTagIndex--;
                    if (targetTagIndex < 0)
                    {
                        targetTagIndex = tags.Count - 1;
                    }

                    break;
            }

            tags[targetTagIndex].Open(new DocTagViewModelOpenOptions {OpenPopup = openPopup});
        }
    }
}
