/*
 * Wraps a Word Comments collection, exposing its count and adding new comments anchored to a given
 * range.
 */
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;

namespace ManagedOffice
{
    public class ManagedComments : ManagedObject
    {
        public Comments ManagedObject => InnerObject as Comments;

        public int Count { get { return ManagedObject.Count; } }

        public ManagedComments(Comments comObject)
            : base(comObject)
        {
        }

        public ManagedComment Add(ManagedRange range, string commentText)
        {
            // Hands Word the range's inner COM object, so a null range throws before Word is
            // called.
            return Wrap(ManagedObject.Add(range.ManagedObject, commentText), x => new ManagedComment(x));
        }
    }
}
