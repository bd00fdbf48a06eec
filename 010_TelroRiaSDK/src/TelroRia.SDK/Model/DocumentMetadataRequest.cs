/*
 * Holds a document name and app name, both initially null.
 */
namespace TelroRia.SDK.Model
{
	public class DocumentMetadataRequest
	{
		public string DocumentName { get; set; }

		public string AppName { get; set; }

		public DocumentMetadataRequest()
		{ }
	}
}
