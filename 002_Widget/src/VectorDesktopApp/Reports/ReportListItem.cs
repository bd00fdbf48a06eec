/*
 * Defines observable view-model objects for a report list: top-level items that can hold
 * sub-items, the sub-items themselves, and icon descriptions. Both item types take an optional
 * click callback in their constructor, and OnClick calls it with the item itself. The top-level
 * item also takes an optional predicate that decides ShouldBeVisible. Setters skip unchanged
 * values and raise change notifications; the Label and SubItems setters also announce the HasLabel
 * and HasSubItems values derived from them.
 */
using System;
using System.Collections.ObjectModel;
using PRITENO.UI;

namespace ZallaFen.ViewModels
{
    /// <summary>
    /// The callbacks are fixed at construction; display values are set later through the property
    /// setters.
    /// </summary>
    public class ReportListItem : GalaSoft.MvvmLight.ObservableObject, IReportListItem
    {
        private readonly Action<ReportListItem> _onClick;
        private readonly Func<ReportListItem, bool> _shouldBeVisible;

        private IconInfo _icon;
        private string _title;
        private string _subtitle;
        private string _label;
        private string _description;
        private string _reportId;
        private bool _opensInNewWindow;
        private bool _isExpanded;
        /// <summary>
        /// Starts as true, so the right icon shows unless a caller turns it off.
        /// </summary>
        private bool _showRightIcon = true;
        private ObservableCollection<ReportListSubItem> _subItems;
        private bool _isNotificationDotEnabled;

        public ReportListItem(Action<ReportListItem> onClick = null, Func<ReportListItem, bool> shouldBeVisible = null)
        {
            _onClick = onClick;
            _shouldBeVisible = shouldBeVisible;
        }

        /// <summary>
        /// The static Equals handles null on either side, so clearing or setting the first icon
        /// works without checks.
        /// </summary>
        public IconInfo Icon { get => _icon; set { if (Equals(_icon, value)) return; _icon = value; RaisePropertyChanged(nameof(Icon)); } }

        public string Title { get => _title; set { if (string.Equals(_title, value, StringComparison.Ordinal)) return; _title = value; RaisePropertyChanged(nameof(Title)); } }
        public string Subtitle { get => _subtitle; set { if (string.Equals(_subtitle, value, StringComparison.Ordinal)) return; _subtitle = value; RaisePropertyChanged(nameof(Subtitle)); } }

        public string Label { get => _label; set { if (string.Equals(_label, value, StringComparison.Ordinal)) return; _label = value; RaisePropertyChanged(nameof(HasLabel)); RaisePropertyChanged(nameof(Label)); } }

        public string Description { get => _description; set { if (string.Equals(_description, value, StringComparison.Ordinal)) return; _description = value; RaisePropertyChanged(nameof(Description)); } }

        public string ReportId { get => _reportId; set { if (string.Equals(_reportId, value, StringComparison.Ordinal)) return; _reportId = value; RaisePropertyChanged(nameof(ReportId)); } }

        public bool OpensInNewWindow { get => _opensInNewWindow; set { if (_opensInNewWindow == value) return; _opensInNewWindow = value; RaisePropertyChanged(nameof(OpensInNewWindow)); } }

        public bool IsExpanded { get => _isExpanded; set { if (_isExpanded == value) return; _isExpanded = value; RaisePropertyChanged(nameof(IsExpanded)); } }

        public bool ShowRightIcon { get => _showRightIcon; set { if (_showRightIcon == value) return; _showRightIcon = value; RaisePropertyChanged(nameof(ShowRightIcon)); } }

        /// <summary>
        /// HasSubItems is announced only when the whole collection is replaced; the getter counts
        /// whatever the current collection holds.
        /// </summary>
        public ObservableCollection<ReportListSubItem> SubItems { get => _subItems; set { if (Equals(SubItems, value)) { return; } _subItems = value; RaisePropertyChanged(nameof(HasSubItems)); RaisePropertyChanged(nameof(SubItems)); } }

        public bool HasLabel => !string.IsNullOrEmpty(Label);

        /// <summary>
        /// A null collection and an empty one both give false, because a null count compares as not
        /// greater than zero.
        /// </summary>
        public bool HasSubItems => SubItems?.Count > 0;

        public bool IsNotificationDotEnabled { get => _isNotificationDotEnabled; set { if (_isNotificationDotEnabled == value) return; _isNotificationDotEnabled = value; RaisePropertyChanged(nameof(IsNotificationDotEnabled)); } }

        /// <summary>
        /// Does nothing when no callback was given.
        /// </summary>
        public void OnClick() => _onClick?.Invoke(this);

        /// <summary>
        /// Evaluated on each read and never raised as a change notification; without a predicate
        /// the item is always visible.
        /// </summary>
        public bool ShouldBeVisible => _shouldBeVisible?.Invoke(this) ?? true;
    }

    /// <summary>
    /// Like ReportListItem, but with no icon, label, sub-items or visibility predicate.
    /// </summary>
    public class ReportListSubItem : GalaSoft.MvvmLight.ObservableObject, IReportListItem
    {
        private readonly Action<ReportListSubItem> _onClick;
        private string _title;
        private string _description;
        private string _reportId;
        private bool _opensInNewWindow;

        public ReportListSubItem(Action<ReportListSubItem> onClick = null)
        {
            _onClick = onClick;
        }

        public string Title { get => _title; set { if (string.Equals(_title, value, StringComparison.Ordinal)) return; _title = value; RaisePropertyChanged(nameof(Title)); } }

        public string Description { get => _description; set { if (string.Equals(_description, value, StringComparison.Ordinal)) return; _description = value; RaisePropertyChanged(nameof(Description)); } }

        public string ReportId { get => _reportId; set { if (string.Equals(_reportId, value, StringComparison.Ordinal)) return; _reportId = value; RaisePropertyChanged(nameof(ReportId)); } }

        public bool OpensInNewWindow { get => _opensInNewWindow; set { if (_opensInNewWindow == value) return; _opensInNewWindow = value; RaisePropertyChanged(nameof(OpensInNewWindow)); } }

        public void OnClick() => _onClick?.Invoke(this);
    }

    /// <summary>
    /// Base for the two icon sources defined here: a symbol, or a report id.
    /// </summary>
    public abstract class IconInfo : GalaSoft.MvvmLight.ObservableObject
    {
    }

    public class SymbolIconInfo : IconInfo
    {
        public SymbolIconInfo(Symbol symbol)
        {
            Symbol = symbol;
        }

        /// <summary>
        /// Set once in the constructor and read-only afterwards.
        /// </summary>
        public Symbol Symbol { get; }
    }

    public class ReportIconInfo : IconInfo
    {
        public ReportIconInfo(string reportId)
        {
            ReportId = reportId;
        }

        /// <summary>
        /// Fixed at construction; the icon has no way to change its report id later.
        /// </summary>
        public string ReportId { get; }
    }
}
