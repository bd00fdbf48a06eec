/*
 * Groups tags and, each time its valid tags change, shows or hides them by document order. Tags
 * before the first acronym tag are hidden. That tag is shown only if it is a bare acronym, and
 * later tags are shown only if they are a term or an acronym with term. If no acronym tag exists,
 * every tag is hidden.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace MelmeFen.ViewModels.Tags
{
    public class AcronymGroup : TagGroup<DocTagViewModel>
    {
        protected override void OnValidTagsChanged(CollectionChangeEventArgs e)
        {
            base.OnValidTagsChanged(e);
            UpdateTagsVisibility();
        }

        private void UpdateTagsVisibility()
        {
            if (ValidTags.Count == 0)
            {
                return;
            }

            // The first tag's range decides whether endpoint distances can be used for ordering.
            var allTags = ValidTags.OrderByStart(ValidTags[0].Range.CanGetDistanceBetweenEndpoints).ToArray();
            // For example, the order [Term, AcronymAndTerm, Acronym, Term] gives index 1: the
            // first Term is hidden, AcronymAndTerm is hidden, and the Acronym and the last Term
            // are shown.
            var acronymTagIndex = Array.FindIndex(allTags, x => x.Subcategory == "acronym_Acronym" || x.Subcategory == "acronym_AcronymAndTerm");
            if (acronymTagIndex >= 0)
            {
                foreach (var tag in allTags.Take(acronymTagIndex))
                {
                    SetTagVisibility(tag, false);
                }

                var visible = false;
                var tagAcronym = allTags[acronymTagIndex];
                if (tagAcronym.Subcategory == "acronym_Acronym")
                {
                    visible = true;
                }

                SetTagVisibility(tagAcronym, visible);
                foreach (var tag in allTags.Skip(acronymTagIndex + 1))
                {
                    var visibleAcronymDef = tag.Subcategory == "acronym_AcronymAndTerm" || tag.Subcategory == "acronym_Term";
                    SetTagVisibility(tag, visibleAcronymDef);
                }
            }
            else
            {
                foreach (var tag in allTags)
                {
                    SetTagVisibility(tag, false);
                }
            }
        }

        private static void SetTagVisibility(DocTagViewModel tag, bool visible)
        {
            // Visibility is applied through the range's invisible flag, hence the negation.
            tag.Range.SetInvisible(!visible);
        }
    }
}
