using System;
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;
using Row = Microsoft.Office.Interop.Word.Row;
using Table = Microsoft.Office.Interop.Word.Table;

namespace ManagedOffice
{
    /// <summary>
    /// Defines managed <see cref="Microsoft.Office.Interop.Word.Cell"/> class.
    /// </summary>
    public class ManagedCell : ManagedObject
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Interop.Word.Cell"/> object.
        /// </summary>
        public Cell ManagedObject { get { return InnerObject as Cell; } }

        /// <summary>
        /// Gets the <see cref="ManagedRange"/> object where the current cell resides.
        /// </summary>
        public ManagedRange Range
        {
            get { return Wrap(ManagedObject.Range, x => new ManagedRange(x)); }
        }

        /// <summary>
        /// Gets the index of the row in the table where the current cell resides.
        /// </summary>
        public int RowIndex { get { return ManagedObject.RowIndex; } }

        /// <summary>
        /// Gets the index of the column in the table where the current cell resides.
        /// </summary>
        public int ColumnIndex { get { return ManagedObject.ColumnIndex; } }

        /// <summary>
        /// Creates a <see cref="ManagedCell"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedCell(Cell comObject)
            : base(comObject) {}
    }
}
