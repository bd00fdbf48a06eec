using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    /// <summary>
    /// Represents an <see cref="IEnumerable"/> collection of <see cref="ManagedCell"/> classes.
    /// </summary>
    public class ManagedCells : ManagedObject, IEnumerable<ManagedCell>
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Interop.Word.Cells"/> object.
        /// </summary>
        public Cells ManagedObject { get { return InnerObject as Cells; } }

        /// <summary>
        /// Gets the number of the elements in the collection.
        /// </summary>
        public int Count { get { return ManagedObject.Count; } }

        /// <summary>
        /// Creates a <see cref="ManagedCells"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedCells(Cells comObject)
            : base(comObject) { }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="ManagedCell"/> collection.
        /// </summary>
        public new IEnumerator<ManagedCell> GetEnumerator()
        {
            return GetEnumerator<Cell, ManagedCell>(ManagedObject, x => new ManagedCell(x));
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
