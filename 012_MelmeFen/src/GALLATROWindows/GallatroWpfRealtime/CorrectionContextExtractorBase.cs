/*
 * Builds a CorrectionContext for a document tag: the base fills in the error text and the first
 * suggestion, then awaits the subclass's ResolveAsync to fill in the rest of the same object
 * before returning it.
 */
using System.Linq;
using System.Threading.Tasks;
using MelmeFen.ViewModels.Tags;

namespace MelmeFen
{
    public abstract class CorrectionContextExtractorBase : ICorrectionContextExtractor
    {
        protected abstract Task ResolveAsync(CorrectionContext correctionContext, DocTagViewModel tag);

        public async Task<CorrectionContext> ExtractAsync(DocTagViewModel tag)
        {
            var correctionContext = new CorrectionContext
            {
                Error = tag.Text,
                Correction = tag.Tag.Suggestions?.FirstOrDefault() ?? string.Empty
            };
            await ResolveAsync(correctionContext, tag);
            return correctionContext;
        }
    }
}
