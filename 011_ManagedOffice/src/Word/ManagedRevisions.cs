/*
 * Wraps a Word Revisions collection, exposing the Count that LegacyHasRevisionsImpl compares with
 * zero and enumerating each Revision as a ManagedRevision.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedRevisions : ManagedObject, IEnumerable<ManagedRevision>
    {
        public Revisions ManagedObject => InnerObject as Revisions;

        public int Count => ManagedObject.Count;

        public ManagedRevisions(Revisions comObject) : base(comObject) { }

        public IEnumerator<ManagedRevision> GetEnumerator()
        {
            // The base helper turns each Revision into a new ManagedRevision through the factory.
            return GetEnumerator<Revision, ManagedRevision>(ManagedObject, x => new ManagedRevision(x));
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
