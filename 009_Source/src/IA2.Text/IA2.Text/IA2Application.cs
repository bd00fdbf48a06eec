/*
 * Declares the HTML editor kinds and the host application kinds the text code branches on.
 */
using IAccessible2Lib;
using ManagedIAccessible2;
using PRITENOTextObjectModel;

namespace IA2Text
{
	public enum HtmlEditorType
	{
		Default,
		Input,
		Textarea,
		Quill,
		Modern,
		Native
	}

	public enum IA2App
	{
		Unknown,
		Chrome,
		Hannover
	}
}
