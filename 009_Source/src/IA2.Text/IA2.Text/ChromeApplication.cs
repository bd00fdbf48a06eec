/*
 * Chrome variant of the application; it builds a ChromeDocument over its editor and passes itself
 * as the owning application.
 */
using AutomationCommon;
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System.Runtime;

namespace IA2Text
{
	internal class ChromeApplication : IA2Application
	{
		public ChromeApplication(AccessibleText editor, EditorInfo editorInfo)
			: base(editor, editorInfo)
		{
		}

		protected override IA2Document CreateDocument()
		{
			return new ChromeDocument((AccessibleText)(object)Editor, this);
		}
	}
}
