/*
 * Wraps a Word Shape and exposes the range it is anchored to and its text frame, each built
 * through Wrap with a matching factory.
 */
namespace ManagedOffice
{
    public class ManagedShape : ManagedObject
    {
        public Microsoft.Office.Interop.Word.Shape ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Shape;

        public ManagedRange Anchor => this.Wrap(this.ManagedObject.Anchor, x => new ManagedRange(x));

        public ManagedTextFrame TextFrame => this.Wrap(this.ManagedObject.TextFrame, x => new ManagedTextFrame(x));

        public ManagedShape(Microsoft.Office.Interop.Word.Shape comObject)
            : base(comObject)
        {
        }
    }
}
