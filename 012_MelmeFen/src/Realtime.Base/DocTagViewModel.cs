/*
 * Wraps one detected text issue (a tag) and its marked document range as a bindable view model,
 * exposing the tag's suggestions, links, example and user commands to the UI. The constructor
 * subscribes to the range's click, visibility and disposal events, and Dispose removes those
 * subscriptions; Dispose also runs when the range itself is disposed. Accept, ignore and
 * disable-rule actions run on the text task runner. They change the range, report a user action
 * through the realtime API, and then tell the parent view model so it can update its list.
 * Property change notifications are marshalled to the dispatcher when raised off its thread, and
 * two small classes carry open options and opened-event data.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.UserInteractions;
using MelmeFen.Utils;
using MelmeFen.WordHighlights;
using PRITENOTextObjectModel;
using TelroRia.SDK.Model;

namespace MelmeFen.ViewModels.Tags;

public class DocTagViewModel : ObservableObject, ITag, IDisposable
{
    /// <summary>
    /// Invoked both when the range is clicked and when the tag is opened; may be null, so every
    /// call uses a null-conditional invoke.
    /// </summary>
    private readonly Action<DocTagViewModel> _onClickedHandler;

    private bool _isOpen;
    private bool _isFirstSuggestionHovered;
    private bool _isHovered;
    private bool _isIgnored;
    private bool _isFilteredOut;
    private Rect _helpLocation;
    /// <summary>
    /// Fixed at construction; it gates only the scrolling in BringIntoView, not the selection that
    /// follows.
    /// </summary>
    private readonly bool _canScrollIntoView;
    /// <summary>
    /// Holds the range text read just before a suggestion is applied; an empty value stops the
    /// accept before any change is made.
    /// </summary>
    private string _originalText;
    private IOfficeRange _range;
    private ICommand _applyFirstSuggestionCommand;
    private ICommand _collapseCommand;
    private IDocTagParent _parentViewModel;
    private ExampleReplacementViewModel _example;

    public IDocTagParent ParentViewModel
    {
        get => _parentViewModel;
        // Reacts only to a real change, and then restyles the underline, because PremiumRequired
        // depends on the parent's IsRealtime flag.
        set
        {
            if (_parentViewModel != value)
            {
                _parentViewModel = value;
                OnParentViewModelChanged();
            }
        }
    }

    public ICommand DisableRuleCommand { get; }
    public ICommand DisableRuleNextCommand { get; }

    public ICommand IgnoreCommand { get; }
    public ICommand IgnoreNextCommand { get; }

    public ICommand AddDictionaryCommand { get; }
    public ICommand AddDictionaryNextCommand { get; }

    public ICommand ReportIncorrectCommand { get; }
    public ICommand ReportIncorrectNextCommand { get; }

    public ICommand HelpCommand { get; }

    public ICommand ApplyFirstSuggestionCommand
    {
        get
        {
            // Created lazily on first access and reused afterwards.
            return _applyFirstSuggestionCommand ??= new DelegateCommand(_ => ApplyFirstSuggestion());
        }
    }

    public ICommand CollapseCommand => _collapseCommand ??= new DelegateCommand(_ => IsOpen = false);
    /// <summary>
    /// The base class offers no accept-all style guide actions; these null commands and labels are
    /// meant to be overridden.
    /// </summary>
    public virtual ICommand AcceptAllInstancesStyleGuideCommand { get { return null; } }
    public virtual ICommand AcceptAllInstancesStyleGuideNextCommand { get { return null; } }
    public virtual ICommand AcceptAllStyleGuideCommand { get { return null; } }
    public virtual ICommand AcceptAllStyleGuideNextCommand { get { return null; } }

    public virtual string AcceptAllInstancesStyleGuideLabel { get { return null; } }
    public virtual string AcceptAllStyleGuideLabel { get { return null; } }
    /// <summary>
    /// Reports false once the tag is disposed, since Range becomes null then.
    /// </summary>
    public bool IsVisibleOnScreen => Range?.IsVisibleOnScreen ?? false;

    /// <summary>
    /// Reports true after disposal, so a disposed tag counts as invisible.
    /// </summary>
    public bool IsInvisible => Range?.IsInvisible ?? true;

    public string Id => Tag.Id;
    public int StartPos => Tag.StartPos;
    public int EndPos => Tag.EndPos;
    public string HashId => Tag.HashId;
    /// <summary>
    /// pritenoRange must not be null, because its events are subscribed directly below;
    /// analysisContext is checked and throws when null.
    /// </summary>
    public DocTagViewModel(IExtendedDocTag tag, IOfficeRange pritenoRange, bool canScrollIntoView, Action<DocTagViewModel> onClickedHandler, IDocumentRange block, IAnalysisContext analysisContext)
    {
        _onClickedHandler = onClickedHandler;
        _canScrollIntoView = canScrollIntoView;
        Range = pritenoRange;
        Tag = tag;
        Block = block;
        AnalysisContext = analysisContext ?? throw new ArgumentNullException(nameof(analysisContext));
        // Each suggestion gets its position and hover/accept callbacks; with three suggestions the
        // indices are 0, 1 and 2, and only index 0 is flagged as first. A null suggestion list
        // becomes an empty collection.
        Suggestions = tag.Suggestions != null
            ? new ObservableCollection<DocTagSuggestionViewModel>(tag.Suggestions.Select((x, i) =>
                new DocTagSuggestionViewModel(x, i == 0, OnSuggestionHoverChanged, AcceptSuggestion, i)))
            : [];
        // The current suggestion starts as the first one, or null when the list is empty.
        CurrentSuggestion = Suggestions?.FirstOrDefault();
        Urls = Tag.Urls == null ?
            new ObservableCollection<DocTagUrlViewModel>() : 
            Tag.Urls.Select(x => new DocTagUrlViewModel(x)).ToObservableCollection();

        this.DisableRuleCommand = new DelegateCommand(DisableRule);
        this.DisableRuleNextCommand = new DelegateCommand(DisableRuleNext);
        this.IgnoreCommand = new DelegateCommand(Ignore);
        this.IgnoreNextCommand = new DelegateCommand(IgnoreNext);
        this.AddDictionaryCommand = new DelegateCommand(AddToDictionary);
        this.AddDictionaryNextCommand = new DelegateCommand(AddToDictionaryNext);

        // Report-incorrect is enabled only when the interactions allow it and the tag has a help
        // id; help is enabled only when a help article id exists.
        this.ReportIncorrectCommand = new DelegateCommand(ReportIncorrect, CanReportIncorrect);
        this.ReportIncorrectNextCommand = new DelegateCommand(ReportIncorrectNext, CanReportIncorrect);
        this.HelpCommand = new DelegateCommand(ShowHelp, _ => IsHelpAvailable);

        // These four subscriptions are removed again in Dispose, which keeps the range from
        // holding on to a disposed view model.
        Range.OnVisibleOnScreenChanged += TagVisibleOnScreenChanged;
        Range.VisibilityChanged += TagVisibilityChanged;
        Range.OnClicked += RangeClicked;
        Range.Disposed += RangeDisposed;
    }

    public IAnalysisContext AnalysisContext { get; }

    private void RangeClicked(object sender, RangeClickedEventArgs rangeClickedEventArgs)
    {
        // An invisible tag with no suggestions and no links has nothing to show, so the click is
        // dropped entirely and the handler is not called.
        if (Tag.Invisible && Suggestions.Count == 0 && Urls.Count == 0) return;
        // Ignored tags skip the popup but still reach the click handler below.
        if (!IsIgnored)
        {
            if (AnalysisContext.Interactions.ShowPopupWindow || AlwaysShowPopup)
            {
                AnalysisContext.Interactions.ShowSuggestionsPopup(this, rangeClickedEventArgs.Point);
                SendUserActionStatistic(ApiActionTypeEnum.OpenPopup, null, null, ApiActionSourceEnum.StandardPopup);
            }
        }
        _onClickedHandler?.Invoke(this);
    }

    private void RangeDisposed(object sender, EventArgs e)
    {
        Dispose();
    }

    public ObservableCollection<DocTagUrlViewModel> Urls { get; set; }

    private void ShowHelp(object obj)
    {
        // Calling .Value is safe here only because the command's can-execute check requires
        // HelpArticleId to be present.
        var helpPage = AnalysisContext.RealtimeApi.GetHelpForError(Tag.HelpArticleId.Value);
        if (helpPage != null)
        {
            // Popup visibility is read before the help popup opens, so the reported source
            // reflects the suggestions popup rather than the help popup.
            var popupOpen = AnalysisContext.Interactions.PopupIsVisible();
            AnalysisContext.Interactions.HelpPopup(helpPage, _helpLocation);
            var actionSource = GetActionSource(popupOpen);
            SendUserActionStatistic(ApiActionTypeEnum.OpenHelp, null, null, actionSource);
        }
    }

    /// <summary>
    /// Queued on the text task runner. The steps run in this order: read-only check, capture popup
    /// state and text, optionally hide, optionally focus and select, replace text, report, then
    /// notify the parent.
    /// </summary>
    private void AcceptSuggestion(DocTagSuggestionViewModel suggestion, bool moveNext, bool selectRange = true, bool sendUserAction = true)
    {
        TextTaskRunner.BeginInvoke(() =>
        {
            // The read-only query may throw; a failure is swallowed and the accept continues as if
            // the range were writable.
            try
            {
                if (Range.IsReadOnly) return;
            }
            catch
            {
                // ignored
            }

            var popupOpen = AnalysisContext.Interactions.PopupIsVisible();
            _originalText = Range.GetText(false);
            if (string.IsNullOrEmpty(_originalText)) return;
            if (SetInvisibleOnAcceptSuggestion)
                Range.SetInvisible(true);
            if (selectRange)
            {
                Range.SetFocus();
                Range.SelectEnd();
            }
            // The "(omit)" suggestion means deletion, so the range text is replaced by an empty
            // string.
            var suggestionText = suggestion.Suggestion == "(omit)" ? "" : suggestion.Suggestion;
            Range.SetText(suggestionText, selectRange);
            if (sendUserAction)
            {
                var actionSource = GetActionSource(popupOpen);
                SendUserActionStatistic(ApiActionTypeEnum.Accept, suggestion, moveNext, actionSource);
            }
            ParentViewModel?.ApplySuggestion(this, suggestion, moveNext, popupOpen);
        });
    }


    /// <summary>
    /// Failures are logged and never propagated, so a failing statistics call cannot break the user
    /// action that triggered it. A null Text is sent as an empty string.
    /// </summary>
    public void SendUserActionStatistic(ApiActionTypeEnum editActionType, DocTagSuggestionViewModel suggestion, bool? alsoMoveNext, ApiActionSourceEnum? actionSource)
    {
        try
        {
            AnalysisContext.RealtimeApi.SendUserAction(
                editActionType,
                Category,
                Text ?? "",
                suggestion?.Suggestion,
                Tag.HelpId,
                Tag.Report,
                suggestion?.SuggestionIndex,
                alsoMoveNext,
                actionSource,
                AnalysisContext.DocumentSettings.DocumentType,
                PremiumRequired,
                PremiumRequired);
        }
        catch (Exception ex)
        {
            CalnoVex.GlobalExceptionHandler.LogError(ex, nameof(SendUserActionStatistic));
        }
    }

    public void DisableRule(DocTagViewModel docTagViewModel, bool moveNext, bool confirm)
    {
        // Popup state is captured before the popup is hidden, so the action source later still
        // reports the popup.
        var popupOpen = AnalysisContext.Interactions.PopupIsVisible();
        if (popupOpen)
        {
            AnalysisContext.Interactions.HidePopup();
        }
        // Runs the disable only when the user confirmed (or confirmation was skipped) and is
        // queued on the text task runner.
        void InternalDisableRule(bool result)
        {
            if (!result) return;
            TextTaskRunner.BeginInvoke(async () =>
            {
                IsOpen = false;
                var subcategory = docTagViewModel.Tag.Subcategory;
                var report = docTagViewModel.Tag.Report;
                // Spelling tags are reported to the ignore-pattern API under the report name
                // "grammar" instead of their own report.
                if (docTagViewModel.Tag.Category == "grammarspelling")
                {
                    report = "grammar";
                }
                var category = docTagViewModel.Tag.Category;
                var reason = "";
                // Simple style guide help ids lose their "SSG_" prefix; for example, "SSG_Passive"
                // is sent as "Passive".
                var helpId = docTagViewModel.IsSimpleStyleGuideTag ? docTagViewModel.HelpId.Replace("SSG_", null) : docTagViewModel.HelpId;
                // The parent is told before the API call is awaited, so the list updates without
                // waiting for the network round trip.
                ParentViewModel?.DisableRule(docTagViewModel, moveNext, confirm, popupOpen);
                await AnalysisContext.RealtimeApi.AddIgnorePatternAsync(report, category, reason, subcategory, helpId).WithUIContext();
                var actionSource = GetActionSource(popupOpen);
                SendUserActionStatistic(ApiActionTypeEnum.AddToDictionary, null, moveNext, actionSource);
            });
        }

        if (confirm)
        {
            // Simple style guide tags get a formatted message with the page name in bold; other
            // tags get a plain warning text.
            if (docTagViewModel.IsSimpleStyleGuideTag)
            {
                var textBlock = 
                    new System.Windows.Controls.TextBlock();
                    textBlock.Inlines.Add("Are you sure you want to turn this style guide off? You can turn it back on anytime in ");
                    textBlock.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run("Style Guides page")));
                    textBlock.Inlines.Add(".");
                AnalysisContext.Interactions.ConfirmWithUser(textBlock, "Turn off rule", InternalDisableRule, "Yes", "No");
            }
            else
            {
                AnalysisContext.Interactions.ConfirmWithUser("This change will be permanent.", "Confirm disabling the rule", InternalDisableRule, "Confirm", "Cancel");
            }
        }
        else
        {
            InternalDisableRule(true);
        }
    }

    /// <summary>
    /// The two DisableRule commands ask for confirmation; the AddToDictionary commands below skip
    /// it but take the same path.
    /// </summary>
    private void DisableRule(object obj)
    {
        DisableRule(this, false, true);
    }

    private void DisableRuleNext(object obj)
    {
        DisableRule(this, true, true);
    }

    private void AddToDictionary(object obj)
    {
        DisableRule(this, false, false);
    }

    private void AddToDictionaryNext(object obj)
    {
        DisableRule(this, true, false);
    }

    private void IgnoreNext(object obj)
    {
        // Ignore must run on the text task runner, so the command queues it there.
        TextTaskRunner.BeginInvoke(() =>
        {
            Ignore(true);
        });
    }

    public void Ignore(bool moveNext)
    {
        var popupOpen = AnalysisContext.Interactions.PopupIsVisible();
        // Hiding the range and setting IsIgnored makes ShouldBeVisible return false from now on.
        Range.SetInvisible(true);
        IsOpen = false;
        IsIgnored = true;
        var actionSource = GetActionSource(popupOpen);
        // The current suggestion is reported with the ignore so the statistic records which
        // suggestion was on screen.
        SendUserActionStatistic(ApiActionTypeEnum.Ignore, CurrentSuggestion, moveNext, actionSource);
        ParentViewModel?.Ignore(this, moveNext, popupOpen);
    }

    private void Ignore(object obj)
    {
        TextTaskRunner.BeginInvoke(() =>
        {
            Ignore(false);
        });
    }

    private void ReportIncorrect(object obj)
    {
        ReportIncorrect(false);
    }

    private void ReportIncorrectNext(object obj)
    {
        ReportIncorrect(true);
    }

    private void ReportIncorrect(bool moveNext)
    {
        AnalysisContext.Interactions.ReportIncorrectSuggestion(this, moveNext);
    }

    private bool CanReportIncorrect(object obj)
    {
        // Requires both the interaction setting and a non-empty help id.
        return AnalysisContext.Interactions.AllowReportIncorrect && HasHelpId;
    }

    private void OnIsFilteredOutChanged()
    {
        // A disposed tag has no range to update, so filtering changes are ignored after disposal.
        if (IsDisposed) return;
        Range.IsFilteredOut = IsFilteredOut;
        // A filtered-out tag is closed so that no open popup or selection stays on a hidden issue.
        if (IsFilteredOut)
        {
            IsOpen = false;
        }
    }

    private void TagVisibleOnScreenChanged(object sender, EventArgs e)
    {
        RaisePropertyChanged(nameof(IsVisibleOnScreen));
    }

    private void TagVisibilityChanged(object sender, EventArgs e)
    {
        RaisePropertyChanged(nameof(IsInvisible));
        // Re-raised with this view model as sender, so listeners see the tag rather than the
        // range.
        VisibilityChanged?.Invoke(this, e);
    }

    private void OnSuggestionHoverChanged(bool isHovered, bool isFirstItem)
    {
        // The flag is true only while the hovered suggestion is the first one; hovering any other
        // suggestion clears it.
        IsFirstSuggestionHovered = isHovered && isFirstItem;
    }
    public bool IsFirstSuggestionHovered
    {
        get => _isFirstSuggestionHovered;
        set
        {
            if (value != _isFirstSuggestionHovered)
            {
                _isFirstSuggestionHovered = value;
                RaisePropertyChanged(nameof(IsFirstSuggestionHovered));
                // The combined hover property depends on this flag, so it is refreshed as well.
                RaisePropertyChanged(nameof(IsFirstSuggestionOrThisHovered));
            }
        }
    }

    public IOfficeRange Range
    {
        get => _range;
        // Private: the range is set in the constructor and cleared in Dispose, and a null range is
        // what marks the tag as disposed.
        private set
        {
            if (value != _range)
            {
                _range = value;
                RaisePropertyChanged(nameof(Range));
            }
        }
    }

    public IDocumentRange Block { get; set; }
    public ITaskRunner TextTaskRunner => AnalysisContext.TextTaskRunner;
    public ObservableCollection<DocTagSuggestionViewModel> Suggestions { get; }
    public bool HasSuggestions => Suggestions.Count > 0;

    /// <summary>
    /// Rephrasing is offered only when a rephrase model is named and the tag has no suggestions of
    /// its own.
    /// </summary>
    public bool CanRephrase => !string.IsNullOrEmpty(Tag.RephraseModel) && !HasSuggestions;
    public bool CanDisableRule
    {
        get
        {
            // Disabling is refused for spelling and advanced style guide tags, and for simple
            // style guide tags when the user explicitly cannot edit them; a null user does not
            // block it, because null == false is false.
            if (IsSpelling || IsAdvancedStyleGuideTag || (IsSimpleStyleGuideTag && AnalysisContext.User?.CanEditSimpleStyleGuide == false))
            {
                return false;
            }

            return true;
        }
    }
    public IExtendedDocTag Tag { get; set; }
    public string Text => Tag.Text;
    public string Category => Tag.Category;

    public bool IsOpen
    {
        get => _isOpen;
        // Setting true goes through Open, which does nothing when the tag is already open; setting
        // false notifies only when the tag was open.
        set
        {
            if (value)
            {
                Open();
            }
            else if (_isOpen)
            {
                _isOpen = false;
                RaisePropertyChanged(nameof(IsOpen));
            }
        }
    }

    public virtual void Open(DocTagViewModelOpenOptions options = null)
    {
        // The flag and notification change at once, while focusing and selecting are queued to the
        // text task runner. Null options fall back to defaults: focus on, bring into view on,
        // popup off.
        if (!_isOpen)
        {
            _isOpen = true;
            TextTaskRunner.BeginInvoke(() => OnOpened(options ?? new DocTagViewModelOpenOptions()));
            RaisePropertyChanged(nameof(IsOpen));
        }
    }
    public event EventHandler<DocTagViewModelOpenedEventArgs> Opened;
    public event EventHandler VisibilityChanged;

    private void OnOpened(DocTagViewModelOpenOptions options)
    {
        // Throws when not on the text task runner thread, which is why Open queues this call.
        TextTaskRunner.VerifyAccess();
        if (Range is not null)
        {
            if (options.SetFocus)
                Range.SetFocus();
            // An existing selection is kept. Otherwise the end of the range is selected where
            // bounding rectangles are supported, or the whole range elsewhere.
            if (!Range.HasSelection())
                if (Range.SupportsBoundingRectangles)
                {
                    Range.SelectEnd();
                }
                else
                {
                    Range.Select();
                }

            _onClickedHandler?.Invoke(this);
        }
        // Raised even when the range is already gone, passing on the bring-into-view and popup
        // choices.
        Opened?.Invoke(this, new DocTagViewModelOpenedEventArgs(options.BringIntoView, options.OpenPopup));
    }

    public bool IsHovered
    {
        get => _isHovered;
        set
        {
            if (value != _isHovered)
            {
                // A tag without suggestions never counts as hovered, and no change is raised for
                // it.
                if (!Suggestions.Any())
                {
                    _isHovered = false;
                    return;
                }

                _isHovered = value;
                if (Suggestions.Any())
                    Suggestions.First().IsParentHovered = value;
                RaisePropertyChanged(nameof(IsHovered));
                RaisePropertyChanged(nameof(IsFirstSuggestionOrThisHovered));
            }
        }
    }

    /// <summary>
    /// The hint is hidden when the tag has no text.
    /// </summary>
    public string Hint => Tag.Text != null ? Tag.Hint : "";
    public string TrimmedText => !string.IsNullOrEmpty(Text) ? Text.Trim() : string.Empty;
    public bool IsSpelling => Tag.Category == "grammarspelling";

    public bool IsFirstSuggestionOrThisHovered => _isFirstSuggestionHovered || _isHovered;

    public ITagParent TagParent { get; internal set; }

    public bool IsIgnored
    {
        get => _isIgnored;
        set
        {
            if (value != _isIgnored)
            {
                _isIgnored = value;
                RaisePropertyChanged(nameof(IsIgnored));
            }
        }
    }

    public bool IsFilteredOut
    {
        get => _isFilteredOut;
        set
        {
            if (value != _isFilteredOut)
            {
                _isFilteredOut = value;
                OnIsFilteredOutChanged();
                RaisePropertyChanged(nameof(IsFilteredOut));
            }
        }
    }

    public virtual bool ShouldBeVisible(bool ignoreFiltering = false)
    {
        // False when the tag is disposed or ignored; filtering is passed on to the range.
        return (Range?.ShouldBeVisible(ignoreFiltering) ?? false)
            && !IsIgnored;
    }

    public bool IsHelpAvailable => Tag.HelpArticleId != null;
    public bool HasHelpId => !string.IsNullOrEmpty(HelpId);

    public DocTagSuggestionViewModel CurrentSuggestion { get; set; }

    public string Subcategory => Tag.Subcategory;

    public string Report => Tag.Report;
    public string HelpId => Tag.HelpId;
    public long? HelpArticleId => Tag.HelpArticleId;
    public string RealtimeCategory => Tag.RealtimeCategory;
    public System.Drawing.Color RealtimeColor => Tag.RealtimeColor;

    public bool IsTermInformation => Category == "TERM_INFORMATION";
    public bool IsStyleGuideTag => Tag.IsStyleGuideTag();
    public bool IsSimpleStyleGuideTag => Tag.IsSimpleStyleGuideTag();
    public bool IsAdvancedStyleGuideTag => Tag.IsAdvancedStyleGuideTag();

    /// <summary>
    /// Offered only with the user feature, on style guide tags, and when there is exactly one
    /// suggestion.
    /// </summary>
    public bool AcceptAllStyleGuideSuggestionsEnabled => AnalysisContext.User.HasFeature("AcceptAllStyleGuideSuggestions") && IsStyleGuideTag && Suggestions.Count == 1;

    public int OverlappingLevel => Tag.OverlappingLevel;
    public PremiumDocTagState PremiumState => Tag.PremiumState;
    /// <summary>
    /// Premium handling applies only inside a realtime parent; without a parent this is false.
    /// </summary>
    public bool PremiumRequired => PremiumState != PremiumDocTagState.NoPremium && IsRealtime;
    public ExampleReplacementViewModel Example
    {
        get
        {
            // Built lazily. A construction failure is swallowed and leaves the field null, so the
            // next read tries again.
            if (_example == null && Tag.Example != null)
            {
                try
                {
                    _example = new ExampleReplacementViewModel(Tag.Example);
                }
                catch
                {
                }
            }

            return _example;
        }
    }

    private bool IsRealtime => ParentViewModel?.IsRealtime ?? false;
    /// <summary>
    /// These tags show the popup on click or bring-into-view even when popups are otherwise turned
    /// off.
    /// </summary>
    private bool AlwaysShowPopup => IsTermInformation || PremiumRequired || CanRephrase;

    public bool IsDisposed => Range == null;
    public event EventHandler Disposed;

    public void Dispose()
    {
        // Must be called on the text task runner thread. Repeated calls do nothing, because Range
        // is null after the first call, so Disposed fires once.
        TextTaskRunner.VerifyAccess();
        if (Range != null)
        {
            Range.UnMark();
            Range.OnVisibleOnScreenChanged -= TagVisibleOnScreenChanged;
            Range.VisibilityChanged -= TagVisibilityChanged;
            Range.OnClicked -= RangeClicked;
            Range.Disposed -= RangeDisposed;
            Range.Dispose();
            Range = null;
            Disposed?.Invoke(this, EventArgs.Empty);
        }
    }

    private void ApplyFirstSuggestion()
    {
        var firstSuggestion = Suggestions.FirstOrDefault();
        // Does nothing when there are no suggestions; the accept is not a move-next.
        if (firstSuggestion != null)
            AcceptSuggestion(firstSuggestion, false);
    }

    public void SetHelpLocation(Rect absolute)
    {
        _helpLocation = absolute;
    }

    public void BringIntoView(bool select = true)
    {
        if (_canScrollIntoView)
        {
            // Scrolling and selection are queued separately; each one tolerates a range that was
            // disposed in the meantime.
            TextTaskRunner.BeginInvoke(() => Range?.ScrollIntoView());
        }
        if (select)
        {
            TextTaskRunner.BeginInvoke(() => Range?.SelectEnd());
            if (AlwaysShowPopup)
            {
                AnalysisContext.Interactions.ShowSuggestionsPopup(this);
            }
            // The open is reported as coming from the sidebar even when no popup was shown for
            // this tag.
            SendUserActionStatistic(ApiActionTypeEnum.OpenPopup, null, null, ApiActionSourceEnum.StandardSidebar);
        }
    }

    public void AcceptCurrentSuggestion()
    {
        if (CurrentSuggestion != null)
        {
            AcceptSuggestion(CurrentSuggestion, false);
        }
    }

    /// <summary>
    /// Derived classes can return false to keep the range marked after a suggestion is applied.
    /// </summary>
    protected virtual bool SetInvisibleOnAcceptSuggestion => true;

    /// <summary>
    /// Hides the range and notifies the parent with no suggestion; the document text is not changed
    /// and no statistic is sent.
    /// </summary>
    public void MarkAsApplied()
    {
        TextTaskRunner.BeginInvoke(() =>
        {
            Range.SetInvisible(true);
            ParentViewModel?.ApplySuggestion(this, null, false, false);
        });
    }

    protected ApiActionSourceEnum GetActionSource()
    {
        var popupOpen = AnalysisContext.Interactions.PopupIsVisible();
        return GetActionSource(popupOpen);
    }

    /// <summary>
    /// An open popup gives StandardPopup; otherwise a realtime parent gives RealtimeSidebar, and
    /// any other parent or no parent gives StandardSidebar.
    /// </summary>
    private ApiActionSourceEnum GetActionSource(bool popupOpen)
    {
        if (popupOpen)
        {
            return ApiActionSourceEnum.StandardPopup;
        }
        else
        {
            return IsRealtime ? ApiActionSourceEnum.RealtimeSidebar : ApiActionSourceEnum.StandardSidebar;
        }
    }

    public override void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
        // Notifications raised from the text task runner or other threads are posted to the UI
        // dispatcher at DataBind priority instead of being raised directly.
        if (TaskRunner.Instance.Dispatcher.CheckAccess())
        {
            base.RaisePropertyChanged(propertyName);
        }
        else
        {
            TaskRunner.Instance.Dispatcher.BeginInvoke(new Action(() => base.RaisePropertyChanged(propertyName)), DispatcherPriority.DataBind);
        }
    }

    private void OnParentViewModelChanged()
    {
        UpdateRangeStyle();
    }

    private void UpdateRangeStyle()
    {
        // There is nothing to style once the tag is disposed.
        if (_range == null) return;

        // Premium-required tags get the error underline; all others use the default style from
        // TagUtils.
        _range.UnderlineStyle = PremiumRequired ? RangeUnderlineStyle.Error : (RangeUnderlineStyle)TagUtils.DefaultUnderlineStyle;
    }
}

/// <summary>
/// Options for Open; the defaults are focus on, bring into view on, popup off.
/// </summary>
public class DocTagViewModelOpenOptions
{
    public bool OpenPopup { get; set; } = false;
    public bool SetFocus { get; set; } = true;
    public bool BringIntoView { get; set; } = true;
}

/// <summary>
/// Carries the options chosen at Open to Opened listeners, since OnOpened runs later on the text
/// task runner.
/// </summary>
public class DocTagViewModelOpenedEventArgs : EventArgs
{
    public DocTagViewModelOpenedEventArgs(bool bringIntoView, bool openPopup)
    {
        BringIntoView = bringIntoView;
        OpenPopup = openPopup;
    }

    public bool BringIntoView { get; }
    public bool OpenPopup { get; }
}
