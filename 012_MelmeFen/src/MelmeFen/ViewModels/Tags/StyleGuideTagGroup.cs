using MelmeFen.Realtime.ApiClasses;

namespace MelmeFen.ViewModels.Tags
{
    internal class StyleGuideTagGroup : TagGroup<StyleGuideTagViewModel>
    {
        internal StyleGuideTagGroup()
        {
        }

        internal StyleGuideTagGroups Parent { get; set; }

        /// <summary>
        /// Accepts all StyleGuide suggestions for tags in the group.
        /// </summary>
        /// <param name="sourceTag">The tag the conextmenu was used on</param>
        /// <param name="moveNext">Move to next suggestion after operation or unselect</param>
        /// <param name="actionSource"> The apiactionsource describing when the action was called from i.e. Tooltip, Panel entry etc</param>
        public void AcceptAll(StyleGuideTagViewModel sourceTag, bool moveNext, ApiActionSourceEnum actionSource)
        {
            sourceTag.AnalysisContext.RealtimeApi.SendUserAction(
                ApiActionTypeEnum.AcceptAllInstancesStyleGuide,
                sourceTag.Category,
                null,
                null,
                sourceTag.HelpId,
                report: sourceTag.Report,
                moveNext: moveNext,
                actionSource: actionSource,
                documentType: sourceTag.AnalysisContext.DocumentSettings.DocumentType);

            AcceptAllStyleGuideHelper.AcceptAll(ValidTags, sourceTag, moveNext, actionSource);
        }

        protected override bool IsTagValid(StyleGuideTagViewModel tag) => base.IsTagValid(tag) && tag.Suggestions.Count == 1;

        protected override void OnTagAdded(StyleGuideTagViewModel tag)
        {
            tag.Group = this;
            base.OnTagAdded(tag);
        }

        protected override void OnTagRemoved(StyleGuideTagViewModel tag)
        {
            try
            {
                base.OnTagRemoved(tag);
            }
            finally
            {
                tag.Group = null;
            }
        }

        protected override void OnValidTagsChanged(System.ComponentModel.CollectionChangeEventArgs e)
        {
            // The accept-all-instances command label has to be updated after the collection has actually changed, but
            // other tags in the group are not given notification that this has happened. Fortunately, we know that
            // whenever the collection changes the label in all tags needs to be updated.
            // (NOTE: Only the tags that had the label visible and the ones in the group that had the command accessible
            // really need to be notified, but we don't know the ones in the group and it's more efficient overall to
            // notify the entire group than to notify the few that need it plus the many that don't.)
            foreach (var tag in ValidTags)
            {
                tag.NotifyGroupTagCountChanged();
            }

            base.OnValidTagsChanged(e);
        }
    }
}
