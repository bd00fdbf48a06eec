/*
 * Exposes Word's sentence collection as a sequence of ManagedRange wrappers: the typed enumerator
 * hands the COM collection and a Range-to-ManagedRange factory to the base GetEnumerator helper,
 * and the non-generic enumerator delegates to it.
 */
namespace ManagedOffice
{
    public class ManagedSentences : ManagedObject, System.Collections.Generic.IEnumerable<ManagedRange>
    {
        public ManagedSentences(Microsoft.Office.Interop.Word.Sentences comObject)
            : base(comObject)
        {
        }

        public Microsoft.Office.Interop.Word.Sentences ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Sentences;

        public int Count => this.ManagedObject.Count;

        public System.Collections.Generic.IEnumerator<ManagedRange> GetEnumerator()
        {
            return this.GetEnumerator<Microsoft.Office.Interop.Word.Range, ManagedRange>(this.ManagedObject, x => new ManagedRange(x));
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Wraps the leading sentence directly with new rather than through the Wrap helper.
        /// </summary>
        public ManagedRange First => new ManagedRange(this.ManagedObject.First);
    }
}
