/*
 * Wraps a Word Zoom and exposes its Percentage as a read-only value fetched from Word on every
 * access.
 */
namespace ManagedOffice
{
    public class ManagedZoom : ManagedObject
    {
        public Microsoft.Office.Interop.Word.Zoom ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Zoom;

        public int Percentage => this.ManagedObject.Percentage;

        public ManagedZoom(Microsoft.Office.Interop.Word.Zoom comObject)
            : base(comObject)
        {
        }
    }
}
