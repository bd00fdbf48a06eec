/*
 * Contract for user-facing UI: confirmation and exclamation dialogs, the suggestions popup for a
 * tag, an async rephrase popup for a range, help popups and popup hiding with a reason. It also
 * covers reporting incorrect suggestions and editor focus loss. ConfirmWithUser delivers its
 * answer through onResponse, not a return value. The current rephrase target is tracked with a
 * change event, and flags tell what the popups may show.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using MelmeFen.Office;
using MelmeFen.Rephrase;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Tags;
using PRITENOTextObjectModel;

namespace MelmeFen.UserInteractions
{
    public interface IUserInteractions
    {
        IOfficeRange RephraseTarget { get; }

        event EventHandler RephraseTargetChanged;

        void ConfirmWithUser(object message, string caption, Action<bool> onResponse,
            string primaryButtonText = null, string secondaryButtonText = null);
        void ShowExclamation(string message, string caption);
        void ShowSuggestionsPopup(DocTagViewModel docTagViewModel, Point point = default);

        Task ShowRephrasePopupAsync(IRange targetRange, RephraseOptionsBase options,
            CancellationToken cancellationToken);

        bool PopupIsVisible();

        bool ShowPopupWindow { get; }
        bool AllowReportIncorrect { get; }
        bool AllowViewReportForGoal { get; }
        bool IsMouseOverSuggestionsPopup { get; }

        void HelpPopup(HelpPageViewModel help, System.Windows.Rect helpLocation);

        event EventHandler<HidePopupEventArgs> HidingPopup;
        void HidePopup(HidePopupReason reason = HidePopupReason.Unknown);

        void ReportIncorrectSuggestion(DocTagViewModel tag, bool moveNext);

        void NotifyEditorLostFocus();
    }
}
