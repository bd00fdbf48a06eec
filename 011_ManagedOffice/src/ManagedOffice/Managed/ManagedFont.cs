/*
 * Wraps a Word Font for reading shading, underline, size and name; values come from COM on every
 * access, and Shading returns a new wrapper or null.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedFont : ManagedObject
	{
		public Font ManagedObject => InnerObject as Font;
		public ManagedShading Shading => Wrap(ManagedObject.Shading, x => new ManagedShading(x));
		public WdUnderline Underline => ManagedObject.Underline;
		public float Size => ManagedObject.Size;
		public string Name => ManagedObject.Name;
		
		public ManagedFont(Font comObject) : base(comObject)
		{
		}
	}
}
