/*
 * Wraps Word's Documents collection as an enumerable of ManagedDocument, creating each wrapper
 * only when enumeration reaches that document.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedDocuments : ManagedObject, IEnumerable<ManagedDocument>
	{
		public Documents ManagedObject => InnerObject as Documents;
		public int Count => ManagedObject.Count;
		public ManagedDocuments(Documents comObject) : base(comObject)
		{
		}

		/// <summary>
		/// Each element becomes a new ManagedDocument with canDispose left at true, so disposing a
		/// yielded wrapper releases its COM document.
		/// </summary>
		public new IEnumerator<ManagedDocument> GetEnumerator()
		{
			return GetEnumerator<Document, ManagedDocument>(ManagedObject, x => new ManagedDocument(x));
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
