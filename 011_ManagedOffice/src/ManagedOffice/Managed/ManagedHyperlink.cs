/*
 * Wraps a Word hyperlink: name and range are read-only, while TextToDisplay can be both read and
 * written, the setter writing straight to the COM object.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedHyperlink : ManagedObject
	{
		public Hyperlink ManagedObject => InnerObject as Hyperlink;
		public string Name => ManagedObject.Name;
		public ManagedRange Range => Wrap(ManagedObject.Range, x => new ManagedRange(x, ""));

		public string TextToDisplay
		{
			get => ManagedObject.TextToDisplay;
			set => ManagedObject.TextToDisplay = value;
		}

		public ManagedHyperlink(Hyperlink comObject) : base(comObject)
		{
		}
	}
}
