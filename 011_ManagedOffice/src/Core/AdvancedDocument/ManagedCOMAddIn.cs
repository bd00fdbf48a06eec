using Microsoft.Office.Core;

namespace ManagedOffice
{
    /// <summary>
    /// Defines managed <see cref="Microsoft.Office.Core.COMAddIn"/> class.
    /// </summary>
    public class ManagedCOMAddIn : ManagedObject
    {
        /// <summary>
        /// Creates a <see cref="ManagedCOMAddIn"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedCOMAddIn(COMAddIn comObject)
            : base(comObject) { }

        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Core.COMAddIn"/> object.
        /// </summary>
        public COMAddIn ManagedObject { get { return InnerObject as COMAddIn; } }

        /// <summary>
        /// Gets the description of the add-in.
        /// </summary>
        public string Description { get { return ManagedObject.Description; } }

        /// <summary>
        /// Gets a <c>true</c> or <c>false</c> value 
        /// which represents whether the add-in is loaded and running.
        /// </summary>
        public bool Connect { get { return ManagedObject.Connect; } }
    }
}
