/*
 * Wraps Word's Lists collection; the indexer hands the index to COM and returns a new ManagedList
 * each call.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedLists : ManagedObject
	{
		public ManagedLists(Lists comObject) : base(comObject)
		{
		}

		public ManagedList this[int index] => new ManagedList(ManagedObject[index]);
		public int Count => ManagedObject.Count;
		public Lists ManagedObject => InnerObject as Lists;
	}
}
