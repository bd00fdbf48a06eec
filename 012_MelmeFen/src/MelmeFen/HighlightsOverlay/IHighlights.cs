/*
 * Publishes the tags currently visible as highlights and raises events when visible tags are
 * added, removed, changed or change strength, and when statistics change. It also returns all
 * current tags, unordered.
 */
using System;
using System.Collections.Generic;
using MelmeFen.Realtime;
using MelmeFen.ViewModels.Tags;

namespace MelmeFen.HighlightsOverlay
{
    public interface IHighlights
    {
        event EventHandler<TagAddedEventArgs> VisibleTagAdded;

        event EventHandler<DocTagViewModel> VisibleTagRemoved;

        event EventHandler<DocTagViewModel> VisibleTagChanged;

        event EventHandler<DocTagViewModel> VisibleTagStrongChanged;

        event EventHandler<StatsChangedEventArgs> StatsChanged;

        IReadOnlyList<DocTagViewModel> GetCurrentTagsUnordered();

        IReadOnlyList<DocTagViewModel> CurrentVisibleTags { get; }
    }
}
