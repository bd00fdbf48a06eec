/*
 * Asynchronously builds a correction context for a given document tag.
 */
using System.Threading.Tasks;
using MelmeFen.ViewModels.Tags;

namespace MelmeFen
{
    public interface ICorrectionContextExtractor
    {
        Task<CorrectionContext> ExtractAsync(DocTagViewModel tag);
    }
}
