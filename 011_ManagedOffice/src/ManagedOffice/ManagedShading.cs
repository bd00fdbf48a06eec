/*
 * Wraps a Word Shading object and passes its background pattern colour through to Word in both
 * directions, so setting it changes the document at once.
 */
namespace ManagedOffice
{
    public class ManagedShading : ManagedObject
    {
        public Microsoft.Office.Interop.Word.Shading ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Shading;

        public Microsoft.Office.Interop.Word.WdColor BackgroundPatternColor
        {
            get { return this.ManagedObject.BackgroundPatternColor; }
            set { this.ManagedObject.BackgroundPatternColor = value; }
        }

        public ManagedShading(Microsoft.Office.Interop.Word.Shading comObject)
            : base(comObject)
        {
        }
    }
}
