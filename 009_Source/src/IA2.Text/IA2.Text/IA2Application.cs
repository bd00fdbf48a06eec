using IAccessible2Lib;
using ManagedIAccessible2;
using PRITENOTextObjectModel;

namespace IA2Text
{
	internal enum HtmlEditorType
	{
		Default,
		Input,
		Textarea,
		Quill
	}

	public enum IA2App
	{
		Unknown,
		Chrome,
		Hannover
	}
}
