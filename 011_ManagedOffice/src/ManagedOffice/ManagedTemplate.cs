/*
 * Wraps a Word Template, forwarding Save and the Saved flag; because the setter writes back to
 * Word, callers can mark the template as saved or unsaved without calling Save.
 */
namespace ManagedOffice
{
    public class ManagedTemplate : ManagedObject
    {
        public Microsoft.Office.Interop.Word.Template ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Template;

        public ManagedTemplate(Microsoft.Office.Interop.Word.Template comObject)
            : base(comObject)
        {
        }

        public void Save()
        {
            this.ManagedObject.Save();
        }

        public bool Saved
        {
            get { return this.ManagedObject.Saved; }
            set { this.ManagedObject.Saved = value; }
        }
    }
}
