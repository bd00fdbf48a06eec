/*
 * Wraps Word's Hyperlinks collection, exposing only its Count, read from COM on each access.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedHyperlinks : ManagedObject
	{
		public Hyperlinks ManagedObject => InnerObject as Hyperlinks;
		public int Count => ManagedObject.Count;
		public ManagedHyperlinks(Hyperlinks comObject) : base(comObject)
		{
		}
	}
}
