using Microsoft.Office.Core;
using System;
using Control = Microsoft.Office.Core.CommandBarControl;

namespace ManagedOffice
{
    /// <summary>
    /// Defines the Managed <see cref="Microsoft.Office.Core.CommandBarControl"/> class.
    /// </summary>
    public class ManagedCommandBarControl : ManagedObject
    {
        /// <summary>
        /// The wrapped <see cref="Microsoft.Office.Core.CommandBarControl"/> object.
        /// </summary>
        public Control ManagedObject => InnerObject as Control;

        /// <summary>
        /// Creates a <see cref="ManagedCommandBarControl"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        /// <param name="canDispose">True if the managed object owns the COM object.</param>
        public ManagedCommandBarControl(Microsoft.Office.Core.CommandBarControl comObject, bool canDispose)
            : base(comObject, canDispose) { }

        /// <summary>
        /// Creates a <see cref="ManagedCommandBarControl"/> object.
        /// </summary>
        /// <param name="comObject">The COM object of Visual Studio Tools for Office wrapper.</param>
        public ManagedCommandBarControl(Microsoft.Office.Core.CommandBarControl comObject)
            : this(comObject, canDispose: true) {}

        /// <summary>
        /// Returns or sets the text shown on the control (for text-based controls and menus) or the button name (for button controls).
        /// </summary>
        public string Caption
        {
            get { return ManagedObject.Caption; }
            set { ManagedObject.Caption = value; }
        }

        /// <summary>
        /// Deletes the command bar control.
        /// </summary>
        public void Delete()
        {
            ManagedObject.Delete(Type.Missing);
        }
    }
}
