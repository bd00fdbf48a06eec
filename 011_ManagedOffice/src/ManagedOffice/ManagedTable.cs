/*
 * Wraps a Word Table and exposes its range through Wrap, so callers reach the table's content as a
 * ManagedRange.
 */
namespace ManagedOffice
{
    public class ManagedTable : ManagedObject
    {
        public Microsoft.Office.Interop.Word.Table ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Table;

        public ManagedRange Range => this.Wrap(this.ManagedObject.Range, x => new ManagedRange(x));

        public ManagedTable(Microsoft.Office.Interop.Word.Table comObject)
            : base(comObject)
        {
        }
    }
}
