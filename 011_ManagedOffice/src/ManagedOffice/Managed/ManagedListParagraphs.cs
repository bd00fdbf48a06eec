/*
 * Wraps Word's ListParagraphs collection; the indexer passes the index to COM unchanged and
 * returns a new ManagedParagraph each call.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedListParagraphs : ManagedObject
	{
		public ManagedListParagraphs(ListParagraphs comObject) : base(comObject)
		{
		}

		public ManagedParagraph this[int index] => new ManagedParagraph(ManagedObject[index]);
		
		public int Count => ManagedObject.Count;
		public ListParagraphs ManagedObject => InnerObject as ListParagraphs;
	}
}
