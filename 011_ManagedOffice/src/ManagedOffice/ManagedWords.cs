/*
 * Presents Word's Words collection as an enumerable of ManagedRange: Count reads the live COM
 * count, and both enumerators route through the base GetEnumerator helper with a factory that
 * wraps each word's Range.
 */
namespace ManagedOffice
{
    public class ManagedWords : ManagedObject, System.Collections.Generic.IEnumerable<ManagedRange>
    {
        public Microsoft.Office.Interop.Word.Words ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Words;

        public int Count => this.ManagedObject.Count;

        public ManagedWords(Microsoft.Office.Interop.Word.Words comObject)
            : base(comObject)
        {
        }

        public System.Collections.Generic.IEnumerator<ManagedRange> GetEnumerator()
        {
            return this.GetEnumerator<Microsoft.Office.Interop.Word.Range, ManagedRange>(this.ManagedObject, x => new ManagedRange(x));
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
