/*
 * Shows a document tag for a consistency issue: one form among several alternatives, where the
 * group (ConsistencyCategory) decides whether the forms are inconsistent, and the tag is visible
 * only while they are. Assigning Group subscribes to that group's inconsistency and match-count
 * events. The tag keeps a lazily built ConsistencySuggestion per Urls entry. It lets the user
 * switch the current alternative, which accepts that suggestion, or correct every group member
 * through the group. A counter read as PopupShouldStayOpen is raised while the tag opens itself or
 * changes its own visibility.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Utils;

namespace MelmeFen.ViewModels.Tags
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Complex Class")]
    public class ConsistencyTagViewModel : DocTagViewModel
    {
        private ConsistencyCategory _group;
        private int _currentConsistencyIndex;
        /// <summary>
        /// Nesting counter that is incremented and decremented in pairs around Open and
        /// UpdateVisibility; PopupShouldStayOpen is true while any of these is in progress.
        /// </summary>
        private int _popupShouldStayOpenLevel;
        private DelegateCommand _correctAllCommand;

        private ObservableCollection<ConsistencySuggestion> _consistencySuggestions;

        /// <summary>
        /// Cached indexes of suggestions equal to the current one; cleared when the current index
        /// changes.
        /// </summary>
        private int[] _consistencyIndexes;

        public ConsistencyTagViewModel(IExtendedDocTag tag, IOfficeRange pritenoRange, bool canScrollIntoView, Action<DocTagViewModel> onClickedHandler, IDocumentRange block, IAnalysisContext analysisContext) : base(tag, pritenoRange, canScrollIntoView, onClickedHandler, block, analysisContext)
        {
            // The starting index is that of the suggestion equal to the tag's text, or -1 if none
            // matches.
            _currentConsistencyIndex = Suggestions.FindIndex(x => x.Suggestion == Text);
        }

        public ConsistencyCategory Group
        {
            get => _group;
            // When the tag moves between groups, it unsubscribes from the old group first so it
            // stops receiving that group's events, then re-applies visibility for the new one.
            internal set
            {
                if (_group != value)
                {
                    if (_group != null)
                    {
                        _group.HasInconsistenciesChanged -= OnGroupHasInconsistenciesChanged;
                        _group.MatchCountsUpdated -= OnGroupMatchCountsUpdated;
                    }

                    _group = value;
                    if (_group != null)
                    {
                        _group.HasInconsistenciesChanged += OnGroupHasInconsistenciesChanged;
                        _group.MatchCountsUpdated += OnGroupMatchCountsUpdated;
                    }

                    UpdateVisibility();
                }
            }
        }

        /// <summary>
        /// No group counts as no inconsistency, which keeps the tag hidden.
        /// </summary>
        public bool GroupHasInconsistencies => Group?.HasInconsistencies ?? false;

        public ObservableCollection<ConsistencySuggestion> ConsistencySuggestions => EnsureConsistencySuggestions(true);

        public int CurrentConsistencyIndex
        {
            get => _currentConsistencyIndex;
            set => SetCurrentConsistencyIndex(value);
        }

        /// <summary>
        /// Enumerated once into an array; SetCurrentConsistencyIndex resets it to null to force a
        /// recompute.
        /// </summary>
        public IEnumerable<int> ConsistencyIndexes => _consistencyIndexes ?? (_consistencyIndexes = ComputeConsistencyIndexes().ToArray());

        /// <summary>
        /// Accepts the suggestion at value even if it is already current, so re-choosing applies it
        /// again. Only an actual change clears the cached indexes, refreshes Text from the document
        /// and notifies. value must be a valid index into Suggestions.
        /// </summary>
        public void SetCurrentConsistencyIndex(int value, bool selectRange = true, bool sendUserAction = true)
        {
            var changed = false;
            if (_currentConsistencyIndex != value)
            {
                _currentConsistencyIndex = value;
                changed = true;
            }

            Suggestions[value].Accept(selectRange, sendUserAction);
            if (changed)
            {
                _consistencyIndexes = null;
                UpdateText();

                RaisePropertyChanged(nameof(CurrentConsistencyIndex));
            }
        }

        public System.Windows.Input.ICommand CorrectAllCommand => _correctAllCommand ?? (_correctAllCommand = new DelegateCommand(CorrectAll, CanCorrectAll));

        public override void Open(DocTagViewModelOpenOptions options = null)
        {
            // Interlocked keeps the counter balanced, and finally guarantees the decrement even if
            // Open throws.
            Interlocked.Increment(ref _popupShouldStayOpenLevel);
            try
            {
                base.Open(options);
            }
            finally
            {
                Interlocked.Decrement(ref _popupShouldStayOpenLevel);
            }
        }

        /// <summary>
        /// Overridden to false; this tag's visibility is driven by UpdateVisibility from the group
        /// state instead.
        /// </summary>
        protected override bool SetInvisibleOnAcceptSuggestion => false;

        public override bool ShouldBeVisible(bool ignoreFiltering = false)
        {
            return base.ShouldBeVisible(ignoreFiltering) && GroupHasInconsistencies;
        }

        internal bool PopupShouldStayOpen => _popupShouldStayOpenLevel > 0;

        /// <summary>
        /// Rebuilds Tag from the range's current document text, so that after an alternative is
        /// applied Text shows the new wording.
        /// </summary>
        internal void UpdateText()
        {
            Tag = Tag.CreateCopy(Range.GetText());
            Range.UpdateOriginalText();
            RaisePropertyChanged(nameof(Text));
        }

        /// <summary>
        /// Builds the suggestions without seeding counts, since the counts come from this call,
        /// then asks each one to recalculate, incrementally when a change is given. The array
        /// follows Urls order, for example [3, 1] for two alternatives.
        /// </summary>
        internal IReadOnlyList<int> CalculateMatchCounts(CollectionChangeEventArgs validTagsChange)
        {
            var suggestions = EnsureConsistencySuggestions(false);
            var count = suggestions.Count;
            var result = new int[count];
            for (int i = 0; i < count; ++i)
            {
                result[i] = suggestions[i].CalculateMatchCount(validTagsChange);
            }

            return result;
        }

        private void CorrectAll(object obj)
        {
            // Passes the current index and this tag as the source to the group.
            Group?.CorrectAll(CurrentConsistencyIndex, this);
        }

        private bool CanCorrectAll(object obj)
        {
            return Group != null;
        }

        /// <summary>
        /// Hides the tag and closes its popup when the group stops being inconsistent.
        /// </summary>
        private void OnGroupHasInconsistenciesChanged(object sender, EventArgs e)
        {
            UpdateVisibility();
            if (!GroupHasInconsistencies)
            {
                IsOpen = false;
            }

            RaisePropertyChanged(nameof(GroupHasInconsistencies));
        }

        private void OnGroupMatchCountsUpdated(object sender, IReadOnlyList<int> matchCounts)
        {
            UpdateMatchCountForSuggestions(matchCounts);
        }

        /// <summary>
        /// Created once, one entry per Urls item with its index. When called from the public
        /// property, counts are seeded from the group's cache, and each suggestion recounts if
        /// there is no cache.
        /// </summary>
        private ObservableCollection<ConsistencySuggestion> EnsureConsistencySuggestions(bool initializeMatchCounts)
        {
            if (_consistencySuggestions == null)
            {
                _consistencySuggestions = new ObservableCollection<ConsistencySuggestion>(Urls
                    .Select((x, i) => new ConsistencySuggestion(this, i)));

                if (initializeMatchCounts)
                {
                    UpdateMatchCountForSuggestions(_group?.CachedMatchCounts);
                }
            }

            return _consistencySuggestions;
        }

        /// <summary>
        /// matchCounts is indexed in step with the suggestions, so it needs at least as many
        /// entries; when it is null, each suggestion recounts from the group.
        /// </summary>
        private void UpdateMatchCountForSuggestions(IReadOnlyList<int> matchCounts)
        {
            var consistencySuggestions = _consistencySuggestions;
            if (consistencySuggestions != null)
            {
                for (int i = 0, n = consistencySuggestions.Count; i < n; ++i)
                {
                    if (matchCounts != null)
                    {
                        consistencySuggestions[i].MatchCount = matchCounts[i];
                    }
                    else
                    {
                        consistencySuggestions[i].CalculateMatchCount(null);
                    }
                }
            }
        }

        /// <summary>
        /// Yields every index whose suggestion text equals the current one, including the current
        /// index; suggestions [a, b, a] with current index 2 yield 0 and 2.
        /// </summary>
        private IEnumerable<int> ComputeConsistencyIndexes()
        {
            var currentSuggestion = Suggestions[CurrentConsistencyIndex].Suggestion;
            for (int i = 0, n = Suggestions.Count; i < n; ++i)
            {
                if (Suggestions[i].Suggestion == currentSuggestion)
                {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Skipped for ignored tags or tags without a range. Otherwise the tag becomes invisible
        /// whenever the group has no inconsistencies, and the stay-open counter is raised during
        /// the change.
        /// </summary>
        private void UpdateVisibility()
        {
            if (IsIgnored || Range == null)
            {
                return;
            }

            Interlocked.Increment(ref _popupShouldStayOpenLevel);
            try
            {
                Range.SetInvisible(!GroupHasInconsistencies);
            }
            finally
            {
                Interlocked.Decrement(ref _popupShouldStayOpenLevel);
            }
        }
    }
}
