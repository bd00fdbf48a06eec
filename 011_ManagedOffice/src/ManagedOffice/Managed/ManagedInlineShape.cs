/*
 * Wraps a Word inline shape, exposing its type, height, range, link format and OLE format, each
 * read from COM on demand.
 */
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedInlineShape : ManagedObject
	{
		/// <summary>
		/// A COMException while reading OLEFormat is swallowed and yields null, the same result as
		/// a shape with no OLE format, so callers must check for null.
		/// </summary>
		public ManagedOLEFormat OLEFormat
		{
			get
			{
				OLEFormat format = null;

				try
				{
					format = ManagedObject.OLEFormat;
				}
				catch (COMException) 
				{
					// catch but ignore
				}

				if (format != null)
					return new ManagedOLEFormat(format);

				return null;
			}
		}

		public InlineShape ManagedObject => InnerObject as InlineShape;
		public ManagedRange Range => Wrap(ManagedObject.Range, x => new ManagedRange(x, ""));
		public ManagedLinkFormat LinkFormat => Wrap(ManagedObject.LinkFormat, x => new ManagedLinkFormat(x));

		public float Height => ManagedObject.Height;
		public WdInlineShapeType Type => ManagedObject.Type;

		public ManagedInlineShape(InlineShape comObject) : base(comObject)
		{
		}
	}
}
