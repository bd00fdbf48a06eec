using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CalnoVex;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Realtime.Scores;
using MelmeFen.ViewModels;
using RestSharp;
using SyvaVo;
using TelroRia.SDK.Api;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace MelmeFen.Realtime
{
    /// <summary>
    /// The realtime check over the TelroRia API: a paragraph is sent to the text analysis (the light reports first,
    /// then the heavy ones) and the answer becomes the tags and statistics of a <see cref="CheckResult"/>.
    /// </summary>
    public class RealtimeApi : IRealtimeApi
    {
        private readonly TextApi _textApi;
        private CancellationTokenSource _pending = new CancellationTokenSource();
        private ConnectionStatus? _status;

        public RealtimeApi(TextApi textApi)
        {
            _textApi = textApi ?? throw new ArgumentNullException(nameof(textApi));
        }

        public event EventHandler<ConnectionStatus> OnConnectionStatusChanged;

        public async Task<CheckResult> CheckAsync(string paragraph, bool heavyGrammar, ApiTextFormatting[] formatting, ApiStyleEnum style, long? documentType, ApiLanguageEnum language)
        {
            var ct = _pending.Token;
            var request = new TextAnalysisRequest
            {
                Text = paragraph,
                Reports = heavyGrammar ? ReportNames.Realtime : string.Join(",", PritenoConfig.RealtimeLightReports),
                Formatting = formatting?.Select(ToTextFormatting).ToList(),
                Style = style.ToString(),
                DocumentType = documentType,
                Language = language.ToString(),
            };

            TextAnalysisResponse response;
            try
            {
                response = await _textApi.PostAsync(request).ConfigureAwait(false);
            }
            catch (ApiException e)
            {
                SetStatus(e.ErrorCode == 401 ? ConnectionStatus.Unauthorized : ConnectionStatus.Error);
                throw;
            }

            SetStatus(ConnectionStatus.Connected);
            ct.ThrowIfCancellationRequested();

            return new CheckResult
            {
                Tags = (response?.Tags ?? new List<ExternalTag>()).Select(t => (IExtendedDocTag)ToTag(t, paragraph)).ToArray(),
                Stats = new ApiTextStats(ToStats(response?.Stats?.ForDocument), response?.Stats?.ByParagraph?.Select(ToStats).ToList()),
            };
        }

        /// <summary>
        /// Makes the checks running now end with <see cref="OperationCanceledException"/> once they are answered.
        /// </summary>
        public void CancelPendingRequests()
        {
            Interlocked.Exchange(ref _pending, new CancellationTokenSource()).Cancel();
        }

        public HelpPageViewModel GetHelpForError(long tagHelpId)
        {
            return new HelpPageViewModel(tagHelpId);
        }

        public void GetHelpForErrorQueued(long helpId, Action<HelpPageViewModel> callback)
        {
            callback(GetHelpForError(helpId));
        }

        public Task AddIgnorePatternAsync(string report, string category, string subCat, string term, string tagHelpId)
        {
            var pattern = new IgnorePattern { Report = report, Category = category, Subcategory = subCat, Term = term, HelpId = tagHelpId };
            return _textApi.Configuration.ApiClient.CallApiAsync<object>(
                nameof(AddIgnorePatternAsync), "/api/IgnorePatterns", Method.POST, pattern, _textApi.ExceptionFactory);
        }

        /// <summary>
        /// Reports what the user did with a tag. It is sent in the background; a failure is only logged.
        /// </summary>
        public void SendUserAction(ApiActionTypeEnum editActionType, string category, string text, string suggestedText,
            string tagHelpId, string report, int? suggestionIndex = null, bool? moveNext = null,
            ApiActionSourceEnum? actionSource = null, long? documentType = null, bool? premiumSuggestion = null, bool? hiddenSuggestion = null)
        {
            var action = new EditActionRequest((EditActionRequest.ActionTypeEnum)editActionType, report, category, tagHelpId, text, suggestedText,
                null, moveNext, (EditActionRequest.ActionSourceEnum?)actionSource, suggestionIndex, documentType);
            TryCatch.Run(() => _textApi.Configuration.ApiClient.CallApiAsync<object>(
                nameof(SendUserAction), "/api/EditAction", Method.POST, action, _textApi.ExceptionFactory));
        }

        public void Dispose()
        {
            CancelPendingRequests();
        }

        private void SetStatus(ConnectionStatus status)
        {
            if (_status != status)
            {
                _status = status;
                OnConnectionStatusChanged?.Invoke(this, status);
            }
        }

        private static TextFormatting ToTextFormatting(ApiTextFormatting f)
        {
            return new TextFormatting(f.ColIndex, f.End, (TextFormatting.FormattingTypeEnum?)f.FormattingType, f.HeadingStyle, f.ItemIndex,
                f.ItemLabel, f.ListIndex, f.PageNumberEnd, f.RowIndex, f.Start);
        }

        internal static ExtendedDocTag ToTag(ExternalTag t, string paragraph)
        {
            return new ExtendedDocTag(t.Text, t.StartPos, t.EndPos, t.Report, t.Urls, t.Category, t.Subcategory, t.Hint, t.Suggestions,
                t.HelpId, t.Id, t.Invisible, t.Color, t.HelpArticleId, t.RealtimeCategory, t.RealtimeColor, t.RephraseContext,
                t.RephraseModel, t.AllowOverlaps, t.HashId, t.PremiumState, t.Example, adjustPositions: true, paragraph);
        }

        private static List<ApiTextStat> ToStats(List<ExternalTextStat> stats)
        {
            return stats?.Select(s => new ApiTextStat(s.StatType, s.Values, s.RealtimeTagsCategories)).ToList();
        }
    }
}
