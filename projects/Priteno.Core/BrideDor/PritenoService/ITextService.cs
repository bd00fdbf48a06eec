using System.Threading.Tasks;
using TelroRia.SDK.Model;

namespace BrideDor.PritenoService
{
    /// <summary>
    /// Checks a text through the analysis server.
    /// </summary>
    public interface ITextService
    {
        Task<TextAnalysisResponse> AnalyzeAsync(TextAnalysisRequest request);
    }
}
