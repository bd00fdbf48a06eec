/*
 * Wraps one Word revision, giving its affected range as a ManagedRange and its revision type, such
 * as an insertion or a deletion.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedRevision : ManagedObject
    {
        public Revision ManagedObject => InnerObject as Revision;
        public ManagedRange Range => Wrap(ManagedObject.Range, x => new ManagedRange(x));
        public WdRevisionType Type => ManagedObject.Type;

        public ManagedRevision(Revision comObject) : base(comObject) { }
    }
}
