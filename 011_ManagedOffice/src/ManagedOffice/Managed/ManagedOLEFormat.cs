/*
 * Wraps a Word OLEFormat to read the ClassType string of its object from COM.
 */
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedOLEFormat : ManagedObject
	{
		public OLEFormat ManagedObject => InnerObject as OLEFormat;
		public string ClassType => ManagedObject.ClassType;

		public ManagedOLEFormat(OLEFormat comObject) : base(comObject)
		{

		}

	}
}
