/*
 * Asynchronous sentence helpers: the sentence containing a tag, the first, next or previous
 * sentence within a selection relative to a current range, and the sentences spanning a selection.
 */
using System.Threading.Tasks;
using MelmeFen.ViewModels.Tags;
using PRITENOTextObjectModel;

namespace MelmeFen
{
    public interface ITextUtils
    {
        Task<IRange> GetContainingSentenceAsync(DocTagViewModel tag);
        Task<GetSentenceResult> GetFirstSentenceAsync(IRange selection);
        Task<GetSentenceResult> GetNextSentenceAsync(IRange selection, IRange current);
        Task<GetSentenceResult> GetPreviousSentenceAsync(IRange selection, IRange current);
        Task<IRange> GetSentencesAsync(IRange selection);
    }
}
