/*
 * Wraps Word's Fields collection as an enumerable of ManagedField, with Count read from COM on
 * each access.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedFields : ManagedObject, IEnumerable<ManagedField>
	{
		public Fields ManagedObject => InnerObject as Fields;
		public int Count => ManagedObject.Count;
		public ManagedFields(Fields comObject) : base(comObject)
		{
		}

		/// <summary>
		/// Wraps each field as the loop reaches it; every yielded wrapper is new and is the
		/// caller's to dispose.
		/// </summary>
		public new IEnumerator<ManagedField> GetEnumerator()
		{
			return GetEnumerator<Field, ManagedField>(ManagedObject, x => new ManagedField(x));
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
