using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace ManagedOffice
{
    /// <summary>
    /// Represents an <see cref="IEnumerable"/> collection of <see cref="ManagedCOMAddIn"/> classes.
    /// </summary>
    public class ManagedCOMAddIns : ManagedObject, IEnumerable<ManagedCOMAddIn>
    {
        /// <summary>
        /// Creates a <see cref="ManagedCOMAddIns"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedCOMAddIns(COMAddIns comObject)
            : base(comObject) { }

        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Core.COMAddIns"/> object.
        /// </summary>
        public COMAddIns ManagedObject { get { return InnerObject as COMAddIns; } }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="ManagedCOMAddIn"/> collection.
        /// </summary>
        public new IEnumerator<ManagedCOMAddIn> GetEnumerator()
        {
            return GetEnumerator<COMAddIn, ManagedCOMAddIn>(ManagedObject, x => new ManagedCOMAddIn(x));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
