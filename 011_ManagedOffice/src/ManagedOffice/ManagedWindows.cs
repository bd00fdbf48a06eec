/*
 * Presents Word's Windows collection as an enumerable of ManagedWindow: Count reads the live COM
 * count on each access, and both enumerators route through the base GetEnumerator helper with a
 * factory that wraps each Window, built with the default empty origin.
 */
namespace ManagedOffice
{
    public class ManagedWindows : ManagedObject, System.Collections.Generic.IEnumerable<ManagedWindow>
    {
        public Microsoft.Office.Interop.Word.Windows ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Windows;

        public int Count => this.ManagedObject.Count;

        public ManagedWindows(Microsoft.Office.Interop.Word.Windows comObject)
            : base(comObject)
        {
        }

        public System.Collections.Generic.IEnumerator<ManagedWindow> GetEnumerator()
        {
            return this.GetEnumerator<Microsoft.Office.Interop.Word.Window, ManagedWindow>(this.ManagedObject, x => new ManagedWindow(x));
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
