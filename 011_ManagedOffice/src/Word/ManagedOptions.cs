/*
 * Exposes Word's ReplaceSelection option as a read/write property, passing each get and set
 * straight to the underlying Options object with nothing cached.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedOptions : ManagedObject
    {
        public ManagedOptions(Options comObject) : base(comObject) { }

        public Options ManagedObject => InnerObject as Options;

        public bool ReplaceSelection
        {
            get
            {
                return ManagedObject.ReplaceSelection;
            }

            set
            {
                ManagedObject.ReplaceSelection = value;
            }
        }
    }
}
