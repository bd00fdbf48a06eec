/*
 * Client for the realtime checking service. It checks one paragraph with formatting, style,
 * document type and language, and reports connection status changes. It also cancels pending
 * requests, fetches help pages, adds ignore patterns and reports user actions, whose trailing
 * arguments default to null.
 */
using System;
using System.Threading.Tasks;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Utils;
using MelmeFen.ViewModels;

namespace MelmeFen.Realtime
{
    public interface IRealtimeApi : IDisposable
    {
        /// <summary>
        /// Runs an ASYNC ACTION that calls back via EditorWrapper's TextTaskRunner that everything else is done in
        /// </summary>
        Task<CheckResult> CheckAsync(string paragraph, bool heavyGrammar, ApiTextFormatting[] formatting, ApiStyleEnum style, long? documentType, ApiLanguageEnum language);

        event EventHandler<ConnectionStatus> OnConnectionStatusChanged;

        void CancelPendingRequests();

        HelpPageViewModel GetHelpForError(long tagHelpId);

        /// <summary>
        /// Unlike GetHelpForError, hands the page to the callback instead of returning it.
        /// </summary>
        void GetHelpForErrorQueued(long helpId, Action<HelpPageViewModel> callback);

        Task AddIgnorePatternAsync(string report, string category, string subCat, string term, string tagHelpId);

        void SendUserAction(ApiActionTypeEnum editActionType, string category, string text, string suggestedText,
            string tagHelpId, string report, int? suggestionIndex = null, bool? moveNext = null,
            ApiActionSourceEnum? actionSource = null, long? documentType = null, bool? premiumSuggestion = null, bool? hiddenSuggestion = null);
    }
}
