using System.Collections.Generic;
using System.Linq;
using MelmeFen.Realtime.ApiClasses;

namespace MelmeFen.ViewModels.Tags
{
    internal class StyleGuideTagGroups
    {
        private readonly Dictionary<string, StyleGuideTagGroup> _groups = new Dictionary<string, StyleGuideTagGroup>();
        private int? _totalValidTagsCount;

        public int TotalValidTagsCount
        {
            get
            {
                return _totalValidTagsCount ?? (_totalValidTagsCount = _groups.Values.Sum(x => x.ValidTags.Count))
                                                                       .GetValueOrDefault();
            }
        }

        private IEnumerable<StyleGuideTagViewModel> AllValidTags
        {
            get { return _groups.Values.SelectMany(x => x.ValidTags); }
        }

        public void AddTag(StyleGuideTagViewModel tag)
        {
            var key = GetGroupKey(tag);

            if (!_groups.TryGetValue(key, out var group))
            {
                group = new StyleGuideTagGroup {Parent = this};
                group.ValidTagsChanged += OnGroupValidTagsChanged;
                _groups[key] = group;
            }

            group.Add(tag);
        }

        public void RemoveTag(StyleGuideTagViewModel tag)
        {
            var key = GetGroupKey(tag);

            if (_groups.TryGetValue(key, out var group))
            {
                group.Remove(tag);

                if (group.IsEmpty)
                {
                    group.ValidTagsChanged -= OnGroupValidTagsChanged;
                    _groups.Remove(key);
                    group.Parent = null;
                }
            }
        }

        public void Clear()
        {
            _groups.Clear();
        }

        /// <summary>
        /// Accepts all StyleGuide suggestions for all tags.
        /// </summary>
        /// <param name="sourceTag">The tag the conextmenu was used on</param>
        /// <param name="moveNext">Move to next suggestion after operation or unselect</param>
        /// <param name="actionSource"> The apiactionsource describing when the action was called from i.e. Tooltip, Panel entry etc</param>
        public void AcceptAll(StyleGuideTagViewModel sourceTag, bool moveNext, ApiActionSourceEnum actionSource)
        {
            sourceTag.AnalysisContext.RealtimeApi.SendUserAction(
                ApiActionTypeEnum.AcceptAllStyleGuide,
                sourceTag.Category,
                null,
                null,
                null,
                report: sourceTag.Report,
                moveNext: moveNext,
                actionSource: actionSource,
                documentType: sourceTag.AnalysisContext.DocumentSettings.DocumentType);

            AcceptAllStyleGuideHelper.AcceptAll(AllValidTags.ToArray(), sourceTag, moveNext, actionSource);
        }

        private string GetGroupKey(StyleGuideTagViewModel tag)
        {
            return tag.HelpId;
        }

        private void OnGroupValidTagsChanged(object sender, System.EventArgs e)
        {
            UpdateTotalValidTagsCount();
        }

        private void UpdateTotalValidTagsCount()
        {
            _totalValidTagsCount = null;

            // The accept-all-style-guide command label has to be updated after the value of TotalValidTagsCount has
            // actually changed, but all tags need to be given notification that this has happened. (NOTE: Only the tags
            // whose command is accessible really need to be notified, but we don't know them and it's more efficient
            // overall to notify all of them than to notify the few that need it plus the many that don't.)
            foreach (var tag in AllValidTags)
            {
                tag.NotifyTotalTagCountChanged();
            }
        }
    }
}
