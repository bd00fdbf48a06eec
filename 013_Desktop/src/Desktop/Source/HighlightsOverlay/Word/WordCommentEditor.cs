/*
 * Word comment editor variant. Initialize looks for an element at or above the editor with control
 * type 50026 and the name "sidetrack", and the bounds are clipped to that element. The editor
 * counts as dead when property 30046 is true.
 */
using System.Drawing;
using AutomationCommon;
using UIAutomationClient;
using UIAText;

namespace MelmeFen.HighlightsOverlay;

public class WordCommentEditor : UIATextEditor
{
	public IUIAutomationElement Sidetrack { get; private set; }

	public WordCommentEditor(UIAApplication application, UIATextEditorInfo info)
		: base(application, info)
	{
	}

	protected override void Initialize()
	{
		base.Initialize();
		// Sidetrack stays null when nothing matches, and GetBounds then returns the plain bounds.
		Sidetrack = FindSidetrack();
	}

	protected override Rectangle GetBounds()
	{
		Rectangle result = base.GetBounds();
		if (Sidetrack != null)
		{
			Rectangle rectangle = Sidetrack.CurrentBoundingRectangle.ToRectangle();
			// A zero-sized sidetrack rectangle is skipped, because intersecting with it would
			// empty the bounds.
			if (rectangle.Width > 0 && rectangle.Height > 0)
			{
				result.Intersect(rectangle);
			}
		}

		return result;
	}

	protected override bool IsAliveCore()
	{
		if (base.IsAliveCore())
		{
			// Live only while the element exists and property 30046 reads false, which is also the
			// default when it can't be read.
			return !Element.GetCurrentPropertyValueOrDefault<bool>(30046);
		}

		return false;
	}

	private IUIAutomationElement FindSidetrack()
	{
		return UIA.CreateTreeWalker(UIA.CreateAndConditionFromArray(new IUIAutomationCondition[2]
		{
			UIA.CreatePropertyCondition(30003, (object)50026),
			UIA.CreatePropertyCondition(30005, (object)"sidetrack")
		})).TryNormalizeElement(Element);
	}
}
