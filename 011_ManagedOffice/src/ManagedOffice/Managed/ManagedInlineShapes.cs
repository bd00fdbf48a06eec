/*
 * Wraps Word's InlineShapes collection as an enumerable of ManagedInlineShape, with Count read
 * from COM on each access.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedInlineShapes : ManagedObject, IEnumerable<ManagedInlineShape>
	{
		public InlineShapes ManagedObject => InnerObject as InlineShapes;
		public int Count => ManagedObject.Count;
		
		public ManagedInlineShapes(InlineShapes comObject) : base(comObject)
		{
		}

		/// <summary>
		/// Each shape is wrapped as the loop reaches it; the yielded wrappers are new objects the
		/// caller disposes after use.
		/// </summary>
		public new IEnumerator<ManagedInlineShape> GetEnumerator()
		{
			return GetEnumerator<InlineShape, ManagedInlineShape>(ManagedObject, x => new ManagedInlineShape(x));
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
