/*
 * Wraps Word's UndoRecord so edits can be grouped: StartCustomRecord opens a named record and
 * EndCustomRecord closes it, each call forwarded directly to Word.
 */
namespace ManagedOffice
{
    public class ManagedUndoRecord : ManagedObject
    {
        public ManagedUndoRecord(Microsoft.Office.Interop.Word.UndoRecord comObject)
            : base(comObject)
        {
        }

        public Microsoft.Office.Interop.Word.UndoRecord ManagedObject => InnerObject as Microsoft.Office.Interop.Word.UndoRecord;

        public void StartCustomRecord(string Name = "")
        {
            this.ManagedObject.StartCustomRecord(Name);
        }

        public void EndCustomRecord()
        {
            this.ManagedObject.EndCustomRecord();
        }
    }
}
