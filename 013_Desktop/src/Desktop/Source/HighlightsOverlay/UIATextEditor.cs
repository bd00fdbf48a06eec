/*
 * Wraps an application's UI Automation editor element, exposing its bounds, visibility, liveness,
 * focus and document text, and it must be created on the automation thread. The constructor copies
 * the element data and resolves a window handle. It then calls the virtual Initialize hook and
 * hooks the editor and window listeners, the activation events and document text changes.
 * DisposeCore unhooks all of these. Subclasses change behavior by overriding BoundingElement,
 * GetBounds, IsAliveCore and GetDocumentText.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using AutomationCommon;
using MelmeFen.Dpi;
using MelmeFen.Utils;
using UIAutomationClient;
using UIAText;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace MelmeFen.HighlightsOverlay;

public class UIATextEditor : AutomationTextEditor, IAutomationTextEditor, IUIAObject
{
	private readonly UIAApplication _application;

	private readonly nint _hwnd;

	private readonly nint _rootHwnd;

	private readonly UIATextEditorListener _textEditorListener;

	private readonly WindowListener _windowListener;

	/// <summary>
	/// Null until the first activation event arrives; OnActivated and OnDeactivated set it, and
	/// disposal forces it to false.
	/// </summary>
	private bool? _cachedIsFocused;

	public UIAApplication Application => _application;

	public IUIAutomation6 UIA { get; }

	public IUIAutomationElement Element { get; }

	public AutomationElementInfo ElementInfo { get; }

	/// <summary>
	/// GetBounds reads the rectangle of this element, so a subclass can return a larger container
	/// to measure instead.
	/// </summary>
	public virtual IUIAutomationElement BoundingElement => Element;

	public EditorInfo EditorInfo { get; }

	public EditorType Type => EditorInfo.Type;

	public EditorApp App => EditorInfo.App;

	[UIAOperation]
	public Rectangle Bounds
	{
		[DebuggerStepThrough]
		get
		{
			return GetBounds();
		}
	}

	public bool IsAvailable => Element.IsAlive();

	[UIAOperation]
	public bool IsVisible
	{
		[DebuggerStepThrough]
		get
		{
			// A zero handle skips the window visibility test, so only the offscreen and alive
			// checks decide.
			if (_hwnd != IntPtr.Zero && !PInvoke.IsWindowVisible((HWND)_hwnd))
			{
				return false;
			}

			// A failed read of the offscreen flag is ignored and not treated as hidden.
			if (Element.TryGetValue<int>(x => x.CurrentIsOffscreen, out int isOffscreen) && Convert.ToBoolean(isOffscreen))
			{
				return false;
			}

			return IsAvailable;
		}
	}

	public bool IsFocused => _application.Window.Active;

	public bool IsTypingText { get; private set; }

	public bool? CachedIsFocused => _cachedIsFocused;

	[UIAOperation]
	public bool IsAlive
	{
		[DebuggerStepThrough]
		get
		{
			try
			{
				// Any exception thrown by IsAliveCore reports the editor as not alive.
				return IsAliveCore();
			}
			catch
			{
				return false;
			}
		}
	}

	public nint Hwnd => _hwnd;

	public bool UsingSystemDpi
	{
		get
		{
			// Inside a per-monitor aware context both calls report real DPI values, so with system
			// DPI 144 and window DPI 144 the result is true.
			using (new DpiContextBlock(DpiContext.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE))
			{
				uint dpi = PInvoke.GetDpiForSystem();
				return PInvoke.GetDpiForWindow((HWND)Hwnd) == dpi;
			}
		}
	}

	public override ITextEditorListener Listener => _textEditorListener;

	public bool IsEmpty => false;

	public string DocumentText => GetDocumentText();

	public bool CanGetDocumentText => true;

	public event EventHandler DocumentTextChanged;

	public event EventHandler IsEmptyChanged;

	public event EventHandler TextTyping;

	public event EventHandler TextTyped;

	public UIATextEditor(UIAApplication application, UIATextEditorInfo info)
	{
		AutomationThread.Current.VerifyAccess();
		_application = application;
		UIA = info.UIA;
		Element = _application.Editor;
		ElementInfo = info.ElementInfo;
		EditorInfo = _application.EditorInfo;
		_rootHwnd = info.ParentWindowHandle;
		// GetHwnd reads UIA, Element, ElementInfo and _rootHwnd, so it must come after those
		// assignments.
		_hwnd = GetHwnd();
		// Overrides of this hook run before the body of a derived constructor, so they cannot rely
		// on fields that the derived constructor sets.
		Initialize();
		_textEditorListener = UIATextEditorListener.Get(this, _rootHwnd);
		_textEditorListener.PositionChanged += OnBoundsChanged;
		_windowListener = WindowListener.Get(_rootHwnd, Type == EditorType.Excel);
		// Position changes from both listeners go to the same OnBoundsChanged handler.
		_windowListener.PositionChanged += OnBoundsChanged;
		base.Activated += OnActivated;
		base.Deactivated += OnDeactivated;
		_application.Document.TextChanged += OnDocumentTextChanged;
	}

	public void TypeText(string text, bool moveCaretToStart, bool prependSpace)
	{
		if (moveCaretToStart)
		{
			throw new NotImplementedException();
		}

		// IsTypingText stays true between TextTyping and TextTyped, and the finally block resets
		// it and raises TextTyped even when typing throws.
		IsTypingText = true;
		try
		{
			this.TextTyping?.Invoke(this, EventArgs.Empty);
			using (UIARange uIARange = _application.Document.Selection)
			{
				if (prependSpace)
				{
					using UIARange uIARange2 = uIARange.Clone("", false);
					// The clone is widened one unit backwards, so a space is added only when the
					// character before the selection isn't already a space: with "word|" the text
					// "x" is typed as " x".
					uIARange2.MoveStart(-1);
					if (uIARange2.Text != " ")
					{
						text = " " + text;
					}
				}

				InputHelper.TypeText(text, EditorInfo);
			}
		}
		finally
		{
			IsTypingText = false;
			this.TextTyped?.Invoke(this, EventArgs.Empty);
		}
	}

	public void Paste()
	{
		// Simulates Ctrl+V through SendKeys and waits until the keystroke has been processed.
		System.Windows.Forms.SendKeys.SendWait("^v");
	}

	protected virtual void Initialize()
	{
	}

	protected virtual Rectangle GetBounds()
	{
		return BoundingElement.CurrentBoundingRectangle.ToRectangle();
	}

	protected virtual bool IsAliveCore()
	{
		return Element.IsAlive();
	}

	protected virtual string GetDocumentText()
	{
		return _application.Document.Content.Text;
	}

	protected override void DisposeCore()
	{
		base.Activated -= OnActivated;
		base.Deactivated -= OnDeactivated;
		// After disposal the cached focus reads false, not null.
		_cachedIsFocused = false;
		_textEditorListener.PositionChanged -= OnBoundsChanged;
		_textEditorListener.Dispose();
		_windowListener.PositionChanged -= OnBoundsChanged;
		_windowListener.Dispose();
		_application.Document.TextChanged -= OnDocumentTextChanged;
		// The base cleanup runs last, after this class has removed its own subscriptions.
		base.DisposeCore();
	}

	private void OnActivated(object sender, EventArgs e)
	{
		_cachedIsFocused = true;
	}

	private void OnDeactivated(object sender, EventArgs e)
	{
		_cachedIsFocused = false;
	}

	private void OnDocumentTextChanged(object sender, TextChangedEventArgs e)
	{
		this.DocumentTextChanged?.Invoke(this, EventArgs.Empty);
	}

	private nint GetHwnd()
	{
		// The handle already known from ElementInfo is preferred, which avoids walking the tree.
		if (ElementInfo.NativeWindowHandle != IntPtr.Zero)
		{
			return ElementInfo.NativeWindowHandle;
		}

		// The walker only visits elements whose native window handle property isn't 0, so
		// normalizing from Element gives the element itself or its nearest ancestor that has its
		// own window.
		IUIAutomationTreeWalker uIAutomationTreeWalker = UIA.CreateTreeWalker(UIA.CreateAndConditionFromArray(new IUIAutomationCondition[1]
		{
			UIA.CreateNotCondition(UIA.CreatePropertyCondition(30020, (object)0))
		}));
		IUIAutomationCacheRequest request = ((IUIAutomation)UIA).CreateCacheRequestWithElementModeNone();
		// The handle property is cached so it can be read back as CachedNativeWindowHandle.
		request.AddProperty(30020);
		IUIAutomationElement element = uIAutomationTreeWalker.TryNormalizeElementBuildCache(Element, request);
		if (element == null)
		{
			// When no element with a window is found, the root window handle from the info is
			// used.
			return _rootHwnd;
		}

		return element.CachedNativeWindowHandle;
	}

	void IUIAObject.VerifyAccess()
	{
		AutomationThread.Current.VerifyAccess();
	}
}
