/*
 * A consistency category tied to one document list, which is stored read-only at construction.
 */
using MelmeFen.Realtime;

namespace MelmeFen.ViewModels.Tags
{
    public class ListConsistencyCategory : ConsistencyCategory
    {
        public ListConsistencyCategory(IDocumentList list)
        {
            List = list;
        }

        public IDocumentList List { get; }
    }
}
