/*
 * Wraps Word's OMaths collection of equations so callers can read its Count and enumerate each
 * entry as a ManagedOMath.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedOMaths : ManagedObject, IEnumerable<ManagedOMath>
    {
        public OMaths ManagedObject => InnerObject as OMaths;

        public int Count => ManagedObject.Count;

        public ManagedOMaths(OMaths comObject) : base(comObject) { }

        public IEnumerator<ManagedOMath> GetEnumerator()
        {
            // The base helper walks the Word collection and turns each OMath into a new
            // ManagedOMath through the given factory.
            return GetEnumerator<OMath, ManagedOMath>(ManagedObject, x => new ManagedOMath(x));
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
