/*
 * Wraps a Word Style and exposes its localized name, read from Word on every access.
 */
namespace ManagedOffice
{
    public class ManagedStyle : ManagedObject
    {
        public Microsoft.Office.Interop.Word.Style ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Style;

        public string NameLocal => this.ManagedObject.NameLocal;

        public ManagedStyle(Microsoft.Office.Interop.Word.Style comObject)
            : base(comObject)
        {
        }
    }
}
