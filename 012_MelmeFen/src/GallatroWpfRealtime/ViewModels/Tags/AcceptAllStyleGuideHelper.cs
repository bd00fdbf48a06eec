/*
 * Applies the first suggestion of every given style-guide tag as one undoable edit, records a
 * statistic for each, and then moves the user on. The next tag outside the accepted set is found
 * before any edit is made. Afterwards that tag is opened, or, if there is none, the selection goes
 * to the end of the source range. When highlight ranges are not live, a collapsed range at the
 * caret is used instead.
 */
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelmeFen.ViewModels.Tags
{
    internal static class AcceptAllStyleGuideHelper
    {
        public static void AcceptAll(IReadOnlyList<StyleGuideTagViewModel> allTags, StyleGuideTagViewModel sourceTag, bool moveNext, ApiActionSourceEnum actionSource)
        {
            IOfficeRange sourceRange = sourceTag.Range;
            if (sourceRange == null)
            {
                return;
            }

            // The application object is disposed when done; with no source range or no
            // application, nothing happens.
            using (var app = sourceRange.GetRange()?.Application)
            {
                if (app == null)
                {
                    return;
                }

                // Computed before any edits and skipping every tag in allTags, so navigation never
                // lands on a tag that is about to be accepted.
                DocTagViewModel nextTag = moveNext ? sourceTag.ParentViewModel?
                    .GetNextItem(sourceTag,
                        x => !allTags.Contains(x)) : null;

                IOfficeRange sourceRangeCaretEnd = null;
                try
                {
                    // One undo context wraps all the accepts, so they are grouped as a single
                    // undoable action.
                    using (app.OpenUndoContext("Accept All Style Guide"))
                    {
                        // Applied in order of document start, passing the host's ability to
                        // measure distances between range endpoints to the ordering.
                        var sortedItems = allTags
                            .OrderByStart(app.CanGetDistanceBetweenRangeEndpoints)
                            .ToArray();
                        foreach (StyleGuideTagViewModel tag in sortedItems)
                        {
                            try
                            {
                                // A tag with no suggestions throws here, and the empty catch skips
                                // it so the remaining tags are still applied.
                                DocTagSuggestionViewModel suggestion = tag.Suggestions[0];
                                suggestion.Accept(false, false);
                                tag.SendUserActionStatistic(ApiActionTypeEnum.Accept, suggestion, moveNext, actionSource);

                                // Only for the source tag, with no next tag and non-live highlight
                                // ranges: a collapsed range at the caret's end inside the tag's
                                // block is captured as the final selection target.
                                if (tag == sourceTag && nextTag == null && !app.AreHighlightRangesLive)
                                {
                                    using (var doc = sourceRange.GetRange().Document)
                                    {
                                        using (var caretRange = doc.CaretRange)
                                        {
                                            if (caretRange != null)
                                            {
                                                sourceRangeCaretEnd = tag.Block?.GetRange(caretRange.End,
                                                    caretRange.End);
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    try
                    {
                        if (nextTag != null)
                        {
                            // The popup is opened only when the action came from the standard
                            // popup.
                            nextTag.Open(new DocTagViewModelOpenOptions {OpenPopup = actionSource == ApiActionSourceEnum.StandardPopup});
                        }
                        else
                        {
                            (sourceRangeCaretEnd ?? sourceRange).SelectEnd();
                        }
                    }
                    catch (Exception ex)
                    {
                        CalnoVex.GlobalExceptionHandler.LogError(ex);
                    }
                }
                finally
                {
                    // The captured caret range is owned here and disposed even if navigation
                    // throws.
                    sourceRangeCaretEnd?.Dispose();
                }
            }
        }
    }
}
