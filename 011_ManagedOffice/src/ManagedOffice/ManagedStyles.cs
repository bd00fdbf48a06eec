/*
 * Wraps Word's Styles collection with a live count and an indexer.
 */
namespace ManagedOffice
{
    public class ManagedStyles : ManagedObject
    {
        public Microsoft.Office.Interop.Word.Styles ManagedObject => InnerObject as Microsoft.Office.Interop.Word.Styles;

        public int Count => this.ManagedObject.Count;

        /// <summary>
        /// The index is typed object and goes to the COM indexer unchanged; the result is passed to
        /// Wrap with a ManagedStyle factory.
        /// </summary>
        public ManagedStyle this[object index] => Wrap(this.ManagedObject[index], x => new ManagedStyle(x));

        public ManagedStyles(Microsoft.Office.Interop.Word.Styles comObject)
            : base(comObject)
        {
        }
    }
}
