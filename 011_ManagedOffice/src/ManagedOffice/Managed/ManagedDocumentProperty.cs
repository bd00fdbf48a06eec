/*
 * Wraps one Office DocumentProperty and exposes its Value as an untyped object, read from COM on
 * each access.
 */
using Microsoft.Office.Core;

namespace ManagedOffice
{
	public class ManagedDocumentProperty : ManagedObject
	{
		public ManagedDocumentProperty(DocumentProperty comObject) : base(comObject)
		{
		}

		public DocumentProperty ManagedObject => InnerObject as DocumentProperty;

		public object Value => ManagedObject.Value;
	}
}
