/*
 * Presents Word's Templates collection as an enumerable of ManagedTemplate: both enumerators route
 * through the base GetEnumerator helper with a factory that wraps each Template as it is produced,
 * and Count reads the live COM count.
 */
namespace ManagedOffice
{
    public class ManagedTemplates : ManagedObject, System.Collections.Generic.IEnumerable<ManagedTemplate>
    {
        public ManagedTemplates(Microsoft.Office.Interop.Word.Templates comObject)
            : base(comObject)
        {
        }

        public Microsoft.Office.Interop.Word.Templates ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Templates;

        public System.Collections.Generic.IEnumerator<ManagedTemplate> GetEnumerator()
        {
            return this.GetEnumerator<Microsoft.Office.Interop.Word.Template, ManagedTemplate>(this.ManagedObject, x => new ManagedTemplate(x));
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int Count => this.ManagedObject.Count;
    }
}
