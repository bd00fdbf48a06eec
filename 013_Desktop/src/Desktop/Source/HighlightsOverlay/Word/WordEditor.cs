/*
 * Word editor variant. For Word16 apps it measures bounds on the editor's control-view parent, and
 * it builds the document text paragraph by paragraph so that each paragraph ends with a line
 * break.
 */
using AutomationCommon;
using System.Text;
using UIAutomationClient;
using UIAText;

namespace MelmeFen.HighlightsOverlay;

public class WordEditor : UIATextEditor
{
	private readonly IUIAutomationElement _parent;

	public override IUIAutomationElement BoundingElement => _parent ?? base.BoundingElement;

	public WordEditor(UIAApplication application, UIATextEditorInfo info)
		: base(application, info)
	{
		EditorApp app = EditorInfo.App;
		bool flag = app == EditorApp.Word16 || app == EditorApp.Word16d;

		if (flag)
		{
			IUIAutomationElement parentElement = base.UIA.ControlViewWalker.GetParentElement(Element);
			if (parentElement != null)
			{
				_parent = parentElement;
			}
		}
	}

	protected override string GetDocumentText()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (UIARange paragraph in base.Application.Document.Paragraphs)
		{
			// Each paragraph range is disposed once its text has been read.
			using (paragraph)
			{
				string text = paragraph.Text;
				// Null or empty paragraphs add nothing, not even a line break.
				if (!string.IsNullOrEmpty(text))
				{
					// Paragraphs that already end in \n or \r are kept as they are, and others get
					// Environment.NewLine, so "Hi" becomes "Hi\r\n" on Windows.
					if (text.EndsWith("\n") || text.EndsWith("\r"))
					{
						stringBuilder.Append(text);
					}
					else
					{
						stringBuilder.AppendLine(text);
					}
				}
			}
		}

		return stringBuilder.ToString();
	}
}
