/*
 * Builds a report list from the ribbon menu's dynamic entries, filters it, and reports group
 * actions as telemetry. The view model reads the entries once in its constructor. It puts summary
 * entries first, then a separator, then the remaining entries grouped by their group value. A WPF
 * collection view over that list hides the critique entry while its feature flag is off, and is
 * refreshed when that flag changes. Expanding a group collapses the other groups in the view. The
 * item, group and separator classes are the objects the list holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using BrideDor;
using BrideDor.Messages;
using CalnoVex;
using EvleLio.Common.MainRibbonMnu;
using static BrideDor.ViewModels.SummaryReport.SummaryReportKind;

namespace ZallaFen.ViewModels;

public class ReportListViewModelLegacy : ViewModelBase
{
    /// <summary>
    /// Filled once in the constructor; nothing in this class adds or removes entries later, so the
    /// visible list only changes through the filter.
    /// </summary>
    private readonly ObservableCollection<object> _items;
    /// <summary>
    /// Exposed as Items; its filter sees only top-level entries, so items inside a group's own
    /// collection are not filtered here.
    /// </summary>
    private readonly ListCollectionView _itemsView;
    /// <summary>
    /// True only while HandleGroupExpanded collapses the other groups.
    /// </summary>
    private bool _ignoreGroupCollapsedEvents;

    public ReportListViewModelLegacy()
    {
        // The ObservableCollection constructor enumerates the lazy GetItems iterator right away,
        // so the ribbon menu is read a single time, here.
        _items = new ObservableCollection<object>(GetItems());
        _itemsView = new ListCollectionView(_items) { Filter = FilterItems };

        // Without this registration, toggling the flag at runtime would leave the critique entry
        // shown or hidden until something else refreshed the view.
        Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);
    }

    public ICollectionView Items => _itemsView;

    /// <summary>
    /// Collapses every group in the view except the one just expanded, so only that group stays
    /// open.
    /// </summary>
    public void HandleGroupExpanded(ReportListItemGroupLegacy group)
    {
        TrackUIAction("Expand Report Group", group.Name);

        // HandleGroupCollapsed returns early while this is true; the finally block clears it even
        // if a setter throws, so later collapses are tracked again.
        _ignoreGroupCollapsedEvents = true;
        try
        {
            foreach (var otherGroup in _itemsView.OfType<ReportListItemGroupLegacy>())
            {
                // Reference comparison; the expanded group itself is left as it is.
                if (otherGroup != group)
                    otherGroup.IsExpanded = false;
            }
        }
        finally
        {
            _ignoreGroupCollapsedEvents = false;
        }
    }

    public void HandleGroupCollapsed(ReportListItemGroupLegacy group)
    {
        // Collapse calls made while HandleGroupExpanded runs send no event, so one expand does not
        // also report a collapse for each other group.
        if (_ignoreGroupCollapsedEvents)
            return;

        TrackUIAction("Collapse Report Group", group.Name);
    }

    /// <summary>
    /// Yields summary entries in menu order, one separator, then the remaining groups in first-seen
    /// order. For example, ids summary2n, critique, a (group X), b and c (group Y) give two summary
    /// items, the separator, item a on its own, and a group Y holding b and c as sub-items.
    /// </summary>
    private IEnumerable<object> GetItems()
    {
        // get built-in report entries from the ribbon menu definition
        var allItems = MainRibbonMenuUtil.GetDynMenuItems(PritenoSettings.Instance.IsEnterprise, false, true).ToArray();

        var summaryItems = allItems
            .Where(x => GetSummaryKind(x) != null)
            .ToArray();

        foreach (var summaryItem in summaryItems)
            yield return CreateListItem(summaryItem);

        // Yielded even when there are no summary entries, so the list always holds exactly one
        // separator.
        yield return new ReportListSeparator();

        // GroupBy keeps the order in which each group value first appears among the remaining
        // entries.
        foreach (var reportGroup in allItems.Except(summaryItems).GroupBy(x => x.group))
        {
            // A group with a single entry is shown as a plain item rather than as a one-item
            // group.
            if (reportGroup.Count() == 1)
            {
                yield return CreateListItem(reportGroup.Single());
            }
            else
            {
                yield return new ReportListItemGroupLegacy(reportGroup.Key, reportGroup.Select(x => CreateListItem(x, isSubItem: true)));
            }
        }
    }

    /// <summary>
    /// Only critique entries depend on the flag; the summary entry, plain items, groups and the
    /// separator are always kept.
    /// </summary>
    private bool FilterItems(object obj)
    {
        if (obj is ReportListItemLegacy item)
        {
            if (item.SummaryKind == CriticalView)
                return FeatureToggleManager.Instance.IsFeatureEnabled("CritiqueAI");
        }

        return true;
    }

    private void OnFeatureStateChanged(FeatureStateChangedMessage m)
    {
        // Refresh re-runs FilterItems over every top-level entry.
        if (m.FeatureName == "CritiqueAI")
            _itemsView.Refresh();
    }

    private void TrackUIAction(string eventName, string group)
    {
        // The group name is sent as the only custom property of the event.
        AppInsights.TrackEvent(
            ProductMetricsType.Default,
            eventName,
            ProductMetricsLocation.DesktopReports,
            null,
            new Dictionary<string, string>
            {
                ["group"] = group,
            },
            false);
    }

    /// <summary>
    /// Only these two menu ids count as summary reports. Any other id gives null, which makes
    /// GetItems send the entry to the grouped section.
    /// </summary>
    private static BrideDor.ViewModels.SummaryReport.SummaryReportKind? GetSummaryKind(MainRibbonMenuDynItem item) => item.id switch
    {
        "summary2n" => SumaryView,
        "critique" => CriticalView,
        _ => null,
    };

    /// <summary>
    /// A name such as "Sales &amp;&amp; Costs" becomes "Sales &amp; Costs". isSubItem is true only
    /// for entries placed inside a group.
    /// </summary>
    private static ReportListItemLegacy CreateListItem(MainRibbonMenuDynItem item, bool isSubItem = false) => new ReportListItemLegacy
    {
        Id = item.id,
        Name = item.name.Replace(oldValue: "&&", newValue: "&"), // unescape menu ampersands
        Description = item.title,
        Label = item.label,
        SummaryKind = GetSummaryKind(item),
        IsSubItem = isSubItem,
    };
}

/// <summary>
/// Fixed after initialization: each init accessor skips an unchanged value, sets the readonly field
/// and raises change notifications, including those for the derived HasLabel and IsSummary.
/// </summary>
public class ReportListItemLegacy : GalaSoft.MvvmLight.ObservableObject
{
    private readonly string _id;
    private readonly string _name;
    private readonly string _description;
    private readonly string _label;
    private readonly BrideDor.ViewModels.SummaryReport.SummaryReportKind? _summaryKind;
    private readonly bool _isSubItem;

    public string Id { get => _id; init { if (string.Equals(_id, value, StringComparison.Ordinal)) return; _id = value; RaisePropertyChanged(nameof(Id)); } }

    public string Name { get => _name; init { if (string.Equals(_name, value, StringComparison.Ordinal)) return; _name = value; RaisePropertyChanged(nameof(Name)); } }

    public string Description { get => _description; init { if (string.Equals(_description, value, StringComparison.Ordinal)) return; _description = value; RaisePropertyChanged(nameof(Description)); } }

    public string Label { get => _label; init { if (string.Equals(_label, value, StringComparison.Ordinal)) return; _label = value; RaisePropertyChanged(nameof(HasLabel)); RaisePropertyChanged(nameof(Label)); } }

    /// <summary>
    /// Compares through the SummaryKind getter, which reads the same field that is assigned next.
    /// </summary>
    public BrideDor.ViewModels.SummaryReport.SummaryReportKind? SummaryKind { get => _summaryKind; init { if (Nullable.Equals(SummaryKind, value)) return; _summaryKind = value; RaisePropertyChanged(nameof(IsSummary)); RaisePropertyChanged(nameof(SummaryKind)); } }

    public bool IsSubItem { get => _isSubItem; init { if (_isSubItem == value) return; _isSubItem = value; RaisePropertyChanged(nameof(IsSubItem)); } }

    public bool HasLabel => !string.IsNullOrEmpty(Label);

    public bool IsSummary => SummaryKind != null;
}

/// <summary>
/// Holds the entries of one menu group; IsExpanded is its only value that changes after
/// construction.
/// </summary>
public class ReportListItemGroupLegacy : GalaSoft.MvvmLight.ObservableObject
{
    private bool _isExpanded;

    public ReportListItemGroupLegacy(string name, IEnumerable<ReportListItemLegacy> items)
    {
        Name = name;
        // Copies the given sequence, so the lazy Select passed from GetItems runs once, here.
        Items = new ObservableCollection<ReportListItemLegacy>(items);
    }

    public string Name { get; }

    /// <summary>
    /// Id of the group's first entry, or null when the group is empty.
    /// </summary>
    public string ReportIdForImage => Items.FirstOrDefault()?.Id;

    public ObservableCollection<ReportListItemLegacy> Items { get; }

    public string Label { get; }

    public bool HasLabel => !string.IsNullOrEmpty(Label);

    public bool IsExpanded { get => _isExpanded; set { if (_isExpanded == value) return; _isExpanded = value; RaisePropertyChanged(nameof(IsExpanded)); } }
}

/// <summary>
/// Marker entry with no data, placed between the summary items and the rest of the list.
/// </summary>
public class ReportListSeparator
{
}
