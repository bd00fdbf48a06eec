using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace ManagedOffice
{
    /// <summary>
    /// Defines an <see cref="IEnumerable"/> collection of <see cref="ManagedCommandBarControl"/> classes.
    /// </summary>
    public class ManagedCommandBarControls : ManagedObject, IEnumerable<ManagedCommandBarControl>
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Core.CommandBarControls"/> object.
        /// </summary>
        public CommandBarControls ManagedObject => InnerObject as CommandBarControls;

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="ManagedCommandBarControl"/> collection.
        /// </summary>
        public new IEnumerator<ManagedCommandBarControl> GetEnumerator()
        {
            return GetEnumerator<CommandBarControl, ManagedCommandBarControl>(ManagedObject, x => new ManagedCommandBarControl(x));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Creates a <see cref="ManagedCommandBarControls"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedCommandBarControls(CommandBarControls comObject)
            : base(comObject) { }

        /// <summary>
        /// Adds a command bar control to the control collection.
        /// </summary>
        public ManagedCommandBarControl Add(MsoControlType controlType, bool temp)
        {
            return Wrap(ManagedObject.Add(controlType, Type.Missing, Type.Missing, Type.Missing, temp), x => new ManagedCommandBarControl(x));
        }
    }
}
