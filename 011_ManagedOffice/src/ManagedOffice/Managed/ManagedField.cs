/*
 * Wraps a Word field, exposing its type and the ranges holding its field code and its displayed
 * result; each range access returns a new wrapper or null.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedField : ManagedObject
	{
		public Field ManagedObject => InnerObject as Field;
		public WdFieldType Type => ManagedObject.Type;
		public ManagedRange Code => Wrap(ManagedObject.Code, x => new ManagedRange(x, ""));
		public ManagedRange Result => Wrap(ManagedObject.Result, x => new ManagedRange(x, ""));

		public ManagedField(Field comObject) : base(comObject)
		{
		}
	}
}
