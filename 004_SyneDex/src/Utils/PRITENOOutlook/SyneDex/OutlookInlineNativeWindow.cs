using ManagedOffice;
using SyneDex.ManagedObjects;

namespace SyneDex
{
	internal class OutlookInlineNativeWindow : OutlookWindowBase
	{
		public OutlookInlineNativeWindow(ManagedDocument document,ManagedExplorer explorer)
			: base(document)
		{
			_explorer = explorer;
		}
		protected override string GetCaption()
		{
			return _explorer.Caption;
		}

		protected override ManagedDocument GetDocumentCore()
		{
			using (var inlineResponse = _explorer.ActiveInlineResponse)
			{
				if (inlineResponse != null)
				{
					return _explorer.ActiveInlineResponseWordEditor;
				}
			}

			return null;
		}
	}
}
