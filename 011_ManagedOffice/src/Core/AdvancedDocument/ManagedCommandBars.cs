using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace ManagedOffice
{
    /// <summary>
    /// Defines an <see cref="IEnumerable"/> collection of <see cref="ManagedCommandBar"/> classes.
    /// </summary>
    public class ManagedCommandBars : ManagedObject, IEnumerable<ManagedCommandBar>
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Core.CommandBars"/> object.
        /// </summary>
        public CommandBars ManagedObject => InnerObject as CommandBars;

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="ManagedCommandBar"/> collection.
        /// </summary>
        public new IEnumerator<ManagedCommandBar> GetEnumerator()
        {
            return GetEnumerator<CommandBar, ManagedCommandBar>(ManagedObject, x => new ManagedCommandBar(x));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public ManagedCommandBars(CommandBars comObject)
            : base(comObject)
        {
        }

        public ManagedCommandBar this[object index] => Wrap(ManagedObject[index], x => new ManagedCommandBar(x));
    }
}
