using Microsoft.Office.Core;
using CommandBar = Microsoft.Office.Core.CommandBar;

namespace ManagedOffice
{
    /// <summary>
    /// Defines the Managed <see cref="Microsoft.Office.Core.CommandBar"/> class.
    /// </summary>
    public class ManagedCommandBar : ManagedObject
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Core.CommandBar"/> object.
        /// </summary>
        public CommandBar ManagedObject => InnerObject as CommandBar;

        /// <summary>
        /// Returns an object representing all the controls on the command bar.
        /// </summary>
        public ManagedCommandBarControls Controls => Wrap(ManagedObject.Controls, x => new ManagedCommandBarControls(x));

        /// <summary>
        /// Creates a <see cref="ManagedCommandBar"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedCommandBar(CommandBar comObject)
            : base(comObject) { }
    }
}
