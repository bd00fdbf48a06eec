/*
 * Wraps an Office DocumentProperties collection; its indexer passes the index straight to COM and
 * returns a new property wrapper, or null.
 */
using Microsoft.Office.Core;

namespace ManagedOffice
{
	public class ManagedDocumentProperties : ManagedObject
	{
		public ManagedDocumentProperties(DocumentProperties comObject) : base(comObject)
		{
		}

		public DocumentProperties ManagedObject => InnerObject as DocumentProperties;

		public ManagedDocumentProperty this[object index] => Wrap(ManagedObject[index], x => new ManagedDocumentProperty(x));
	}
}
