/*
 * Wraps a Word ListFormat to read its list string, level number and list type, each fetched from
 * COM per access.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedListFormat : ManagedObject
	{
		public ListFormat ManagedObject => InnerObject as ListFormat;
		public string ListString => ManagedObject.ListString;
		public int ListLevelNumber => ManagedObject.ListLevelNumber;
		public WdListType ListType => ManagedObject.ListType;
		
		public ManagedListFormat(ListFormat comObject) : base(comObject)
		{
		}

	}
}
