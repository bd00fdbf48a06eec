/*
 * Fetches the critique report's content. The constructor fixes the report kind as Critique for the
 * shared summary-report base. The override packs the text, style, document type, language and
 * metadata into a critique request, posts it, and wraps only the returned HTML as report data.
 */
using System.Threading.Tasks;
using MelmeFen.Realtime.ApiClasses;
using TelroRia.SDK.Api;
using TelroRia.SDK.Model;
using BrideDor.PritenoService;
using BrideDor.ViewModels.SummaryReport;
using SyvaVo;

namespace ZallaFen.ViewModels;

/// <summary>
/// The view-model for the critique report
/// </summary>
public class CritiqueReportViewModel : SummaryReportViewModelBase
{
    public CritiqueReportViewModel(IAttachedEditor editor) : base(SummaryReportKind.Critique, editor)
    {
    }

    /// <inheritdoc/>
    protected override async Task<SummaryReportData> GetReportDataAsync(
        string text,
        WritingStyleShared style,
        long? documentType,
        ApiLanguageEnum language,
        DocumentMetadataRequest documentMetadata)
    {
        // Style and language are cast enum to enum by underlying value, so their numeric values
        // must line up with the request's nested enums.
        var request = new CritiqueAnalysisRequest(
            Text: text,
            Style: (CritiqueAnalysisRequest.StyleEnum)style,
            DocumentType: documentType,
            Language: (CritiqueAnalysisRequest.LanguageEnum)language,
            Document: documentMetadata);
        var critiqueResponse = await PwaApiFactory.CritiqueApi().PostAsync(request);

        return new SummaryReportData(critiqueResponse.Html);
    }
}
