/*
 * Presents Word's Tables collection as an enumerable of ManagedTable: Count reads the live COM
 * count on each access, and both enumerators route through the base GetEnumerator helper with a
 * factory that wraps each Table as it is produced.
 */
namespace ManagedOffice
{
    public class ManagedTables : ManagedObject, System.Collections.Generic.IEnumerable<ManagedTable>
    {
        public Microsoft.Office.Interop.Word.Tables ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Tables;

        public int Count => this.ManagedObject.Count;

        public ManagedTables(Microsoft.Office.Interop.Word.Tables comObject)
            : base(comObject)
        {
        }

        public System.Collections.Generic.IEnumerator<ManagedTable> GetEnumerator()
        {
            return this.GetEnumerator<Microsoft.Office.Interop.Word.Table, ManagedTable>(this.ManagedObject, x => new ManagedTable(x));
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
