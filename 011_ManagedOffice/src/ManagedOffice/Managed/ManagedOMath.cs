/*
 * Wraps a Word OMath equation, exposing its type and a new range wrapper, or null, for the text it
 * covers.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedOMath : ManagedObject
	{
		public OMath ManagedObject => InnerObject as OMath;
		public ManagedRange Range => Wrap(ManagedObject.Range, x => new ManagedRange(x, ""));
		public WdOMathType Type => ManagedObject.Type;
		
		public ManagedOMath(OMath comObject) : base(comObject)
		{
		}
	}
}
