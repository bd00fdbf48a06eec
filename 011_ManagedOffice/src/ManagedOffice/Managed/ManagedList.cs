/*
 * Wraps a Word list; Range and ListParagraphs build new wrappers directly, without Wrap's null
 * check.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedList : ManagedObject
	{
		public ManagedList(List comObject) : base(comObject)
		{
		}

		public ManagedRange Range => new ManagedRange(ManagedObject.Range, "");
		public ManagedListParagraphs ListParagraphs => new ManagedListParagraphs(ManagedObject.ListParagraphs);
		public List ManagedObject => InnerObject as List;
	}
}
