/*
 * Wraps a Word TextFrame and reports HasText as the raw integer Word returns, not as a bool.
 */
namespace ManagedOffice
{
    public class ManagedTextFrame : ManagedObject
    {
        public Microsoft.Office.Interop.Word.TextFrame ManagedObject => InnerObject as Microsoft.Office.Interop.Word.TextFrame;

        public int HasText => this.ManagedObject.HasText;

        public ManagedTextFrame(Microsoft.Office.Interop.Word.TextFrame comObject)
            : base(comObject)
        {
        }
    }
}
