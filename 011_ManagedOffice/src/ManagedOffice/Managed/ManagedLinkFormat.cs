/*
 * Wraps a Word LinkFormat to read the SourceFullName of a linked object's source straight from
 * COM.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedLinkFormat : ManagedObject
	{
		public LinkFormat ManagedObject => InnerObject as LinkFormat;
		public string SourceFullName => ManagedObject.SourceFullName;

		public ManagedLinkFormat(LinkFormat comObject) : base(comObject)
		{

		}

	}
}
