/*
 * Presents Word's Shapes collection as an enumerable of ManagedShape: Count reads the live COM
 * count on each access, and both enumerators route through the base GetEnumerator helper with a
 * factory that wraps each Shape as it is produced.
 */
namespace ManagedOffice
{
    public class ManagedShapes : ManagedObject, System.Collections.Generic.IEnumerable<ManagedShape>
    {
        public Microsoft.Office.Interop.Word.Shapes ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Shapes;

        public int Count => this.ManagedObject.Count;

        public ManagedShapes(Microsoft.Office.Interop.Word.Shapes comObject)
            : base(comObject)
        {
        }

        public System.Collections.Generic.IEnumerator<ManagedShape> GetEnumerator()
        {
            return this.GetEnumerator<Microsoft.Office.Interop.Word.Shape, ManagedShape>(this.ManagedObject, x => new ManagedShape(x));
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
