using ManagedOffice;
using SyneDex.ManagedObjects;

namespace SyneDex
{
	internal class OutlookNativeWindow : OutlookWindowBase
	{
		protected override string GetCaption()
		{
			return _inspector.Caption;
		}

		public OutlookNativeWindow(ManagedDocument document, ManagedInspector inspector)
			: base(document)
		{
			_inspector = inspector;
		}

		protected override ManagedDocument GetDocumentCore()
		{
			return _inspector.WordEditor;
		}
	}
}
