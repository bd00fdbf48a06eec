using System;
using GalaSoft.MvvmLight;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.Realtime.Scores;

namespace BrideDor.ViewModels.Realtime
{
    /// <summary>
    /// What the widget shows of the realtime check: the number of suggestions, the overall score (from the grammar, spelling and
    /// style statistics of the tag cache), whether the document is empty and whether blocks wait to be checked.
    /// </summary>
    public class RealtimeViewModel : ObservableObject
    {
        private readonly HighlightTagCache _tagCache;
        private RealtimeGrammarChecker _checker;
        private int _errorCount;
        private int _overallScore = 100;
        private bool _isDocumentEmpty = true;
        private bool _hasQueueItems;

        public RealtimeViewModel(HighlightTagCache tagCache)
        {
            _tagCache = tagCache ?? throw new ArgumentNullException(nameof(tagCache));
            _tagCache.StatsChanged += (s, e) => Update();
        }

        public int ErrorCount
        {
            get => _errorCount;
            private set => Set(ref _errorCount, value);
        }

        public int OverallScore
        {
            get => _overallScore;
            private set => Set(ref _overallScore, value);
        }

        public bool IsDocumentEmpty
        {
            get => _isDocumentEmpty;
            private set => Set(ref _isDocumentEmpty, value);
        }

        public bool HasQueueItems
        {
            get => _hasQueueItems;
            private set => Set(ref _hasQueueItems, value);
        }

        /// <summary>Follows <paramref name="checker"/> (null: none).</summary>
        internal void Attach(RealtimeGrammarChecker checker)
        {
            if (_checker != null)
            {
                _checker.OnQueueBusy -= OnQueueBusy;
                _checker.OnQueueEmpty -= OnQueueEmpty;
            }

            _checker = checker;
            if (checker != null)
            {
                checker.OnQueueBusy += OnQueueBusy;
                checker.OnQueueEmpty += OnQueueEmpty;
            }

            HasQueueItems = false;
            Update();
        }

        internal void Update()
        {
            var stats = _tagCache.GetTextStats();
            int Count(string type) => (int)(stats.GetDocumentStat(type)?.Value ?? 0);

            ErrorCount = _tagCache.GetCurrentTagsUnordered().Count;
            OverallScore = ScoreBuilder.GetDashboardScore(stats.WordCount(), Count("Grammar"), Count("Spelling"), Count("Style"), 0, false).Overall ?? 100;
            IsDocumentEmpty = _checker?.IsDocumentEmpty ?? true;
        }

        private void OnQueueBusy(object sender, QueueBusyEventArgs e) => HasQueueItems = true;

        private void OnQueueEmpty(object sender, EventArgs e)
        {
            HasQueueItems = false;
            Update();
        }
    }
}
