using Accessibility;
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using AutomationCommon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Accessibility;

namespace IA2Text;

public abstract class IA2Document : IA2Object, IDocument
{
	private const uint EVENT_OBJECT_FOCUS = 0x8005;
	private const uint IA2_EVENT_TEXT_ATTRIBUTE_CHANGED = 282;
	private const uint IA2_EVENT_TEXT_CARET_MOVED = 283;
	private const uint IA2_EVENT_TEXT_CHANGED = 284;
	private const uint IA2_EVENT_TEXT_INSERTED = 286;
	private const uint IA2_EVENT_TEXT_REMOVED = 287;
	private const uint IA2_EVENT_TEXT_UPDATED = 288;
	private const uint IA2_EVENT_TEXT_SELECTION_CHANGED = 289;
	private const uint WINEVENT_SKIPOWNPROCESS = 0x0002;

	private readonly List<UnhookWinEventSafeHandle> _winEventHandles = new List<UnhookWinEventSafeHandle>();
	private readonly Dictionary<AccessibleId, bool> _isDescendantCache = new Dictionary<AccessibleId, bool>();
	private readonly Dictionary<AccessibleId, int> _knownDescendants = new Dictionary<AccessibleId, int>();
	private readonly WINEVENTPROC _winEventProc;
	private AccessibleId? _id;

	protected IA2Document(Accessible2 editor, IA2Application application) : base(true)
	{
		Accessible = editor ?? throw new ArgumentNullException(nameof(editor));
		Application = application ?? throw new ArgumentNullException(nameof(application));
		AccessibleComparer = new Accessible2Comparer(Accessible.UniqueID, false); // false for caching, because we have the same uniqueId here for two different PRITENO instances

		_winEventProc = WinEventProc;
		var threadId = PInvoke.GetWindowThreadProcessId((HWND)Accessible.WindowHandle, out var processId);
		_winEventHandles.Add(
			PInvoke.SetWinEventHook(IA2_EVENT_TEXT_ATTRIBUTE_CHANGED,
									IA2_EVENT_TEXT_SELECTION_CHANGED,
									/*dll=*/null,
									_winEventProc,
									processId,
									threadId,
									WINEVENT_SKIPOWNPROCESS));

		_winEventHandles.Add(
			PInvoke.SetWinEventHook(EVENT_OBJECT_FOCUS,
									EVENT_OBJECT_FOCUS,
									/*dll=*/null,
									_winEventProc,
									processId,
									threadId,
									WINEVENT_SKIPOWNPROCESS));
	}

	internal Accessible2 Accessible { get; }

	public override IA2Application Application { get; }

	internal IComparer<Accessible2> AccessibleComparer { get; }

	public bool ShowInsertionsAndDeletionsInline => false;

	/// <summary>
	/// List of paragraphs, or lines, in this document
	/// </summary>
	[IA2Operation]
	public IEnumerable<IA2Paragraph> Paragraphs =>
		GetParagraphsImpl();

	public IA2Range Range =>
		new DocumentRange(Accessible.AsAccessibleText(), this, false);

	public IA2Range? Selection
	{
		get
		{
			var acc = Accessible.AsAccessibleText();
			if (acc != null)
			{
				if (acc.NSelections > 0)
				{
					var selStart = 0;
					var selEnd = acc.GetSelection(0, out selStart);
					if (TryFindSelectionStart(acc, selStart, out var startObj, out var startOffset) &&
						TryFindSelectionEnd(acc, selEnd - 1, out var endObj, out var endOffset))
					{
						return new SelectionRange(startObj, startOffset, endObj, endOffset, this);
					}
				}
			}
			else
			{
				var withSelect = Paragraphs.Where(x => x.Accessible.NSelections > 0).ToArray();
				foreach (var par in Paragraphs)
				{
					var dispose = true;
					try
					{
						var obj = par.Accessible;
						if (obj.NSelections > 0)
						{
							try
							{
								var selStart = 0;
								var selEnd = obj.GetSelection(0, out selStart);
								dispose = false;
								if (selStart > selEnd)
								{
									(selStart, selEnd) = (selEnd, selStart);
								}
								return new SelectionRange(par.Accessible, selStart, par.Accessible, selEnd, this);
							}
							catch
							{
							}
						}
					}
					finally
					{
						if (dispose)
						{
							par.Dispose();
						}
					}
				}
			}
			return null;
		}
	}

	public string FullName => string.Empty;

	IApplication IDocument.Application => Application;

	IRange IDocument.CaretRange => GetCaretRange();

	public event EventHandler? CaretMoved;

	public event EventHandler<TextChangedEventArgs>? TextChanged;

	internal event EventHandler<TextChangedEventArgs>? TextChangedInternal;

	internal event EventHandler? LostFocus;

	/// <summary>
	/// if caret points to active/focus object, returns corresponding <see cref="IA2Range"/>,
	/// otherwise returns null
	/// </summary>
	[IA2Operation]
	public IA2Range? GetCaretRange() =>
		GetCaretRangeImpl();

	public IAccessible GetIAccessible() =>
		Accessible.InnerObject;

	public IComparer<Accessible2> GetAccessibleComparer(bool enableCaching) =>
		enableCaching
			? new Accessible2Comparer(Accessible.UniqueID, true)
			: AccessibleComparer;

	protected override void DisposeCore()
	{
		_winEventHandles.ForEach(x => x.Dispose());
		_winEventHandles.Clear();
		WinEventHelper.DelayGC(_winEventProc);
		base.DisposeCore();
	}

	internal string GetText(AccessibleText acc)
	{
		if (Application.EditorInfo.Type == EditorType.CONTENTEDITABLE)  // LastPass credential label
		{
			return acc.GetText(0, acc.NCharacters);
		}
		//some editors like notepad or wordpad that do not support IA2_ATTRIBUTES_UTF16_CHARACTERS, return UTF8 encoding
		//when they contain emojis, we cannot rely on code units count
		return acc.GetText(0, -1);
	}

	public void TypeText(string text)
	{
		// UWP apps tend to throw away the rest of the text when they lose focus and restart with the next character
		if (Application.EditorInfo.App == EditorApp.UWP && text.Length > 1)
		{
			var lostFocus = false;
			void onLostFocus(object? sender, EventArgs e) => lostFocus = true;
			LostFocus += onLostFocus;
			try
			{
				foreach (var c in text)
				{
					if (lostFocus)
					{
						break;
					}
					if (!TypeTextAndWait(c.ToString()))
					{
						return;
					}
				}
			}
			finally
			{
				LostFocus -= onLostFocus;
			}
		}
		else
		{
			InputHelper.TypeText(text, Application.EditorInfo);
		}
	}

	/// <summary>
	/// Return editable field, containing caret, starting from acc. It may return embedded accessible instead of acc
	/// </summary>
	/// <param name="acc"></param>
	/// <param name="caretOffset"></param>
	/// <returns></returns>
	protected virtual AccessibleText? GetAccessibleWithCaret(AccessibleText acc, out int caretOffset)
	{
		caretOffset = acc.CaretOffset;
		if (caretOffset >= 0)
		{
			var ncharacters = acc.NCharacters;
			var offset = Math.Min(caretOffset, ncharacters - 1);
			if (ncharacters > 0 && GetText(acc)[offset] == 0xFFFC)
			{
				var hyperText = acc.AsAccessibleHypertext();
				if (hyperText != null && hyperText.NHyperlinks > 0)
				{
					var link = hyperText.GetHyperlinkIndex(offset);
					var child = hyperText.GetHyperlink(link).AsAccessibleText();
					return child != null ? GetAccessibleWithCaret(child, out caretOffset) : acc;
				}
			}

			return acc;
		}

		caretOffset = -1;
		return null;
	}

	/// <summary>
	/// Raises the <see cref="CaretMoved"/> event; subclasses may override this method
	/// </summary>
	protected virtual void OnCaretMoved(HWND hwnd, int idObject, int idChild)
	{
		CaretMoved?.Invoke(this, EventArgs.Empty);
	}

	private void WinEventProc(HWINEVENTHOOK hWinEventHook, uint @event, HWND hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
	{
		try
		{
			if ((nint)hwnd == Accessible.WindowHandle)
			{
				switch (@event)
				{
					case IA2_EVENT_TEXT_ATTRIBUTE_CHANGED:
					case IA2_EVENT_TEXT_CHANGED:
					case IA2_EVENT_TEXT_INSERTED:
					case IA2_EVENT_TEXT_REMOVED:
					case IA2_EVENT_TEXT_UPDATED:
						if (IsSelfOrDescendant(hwnd, idObject, idChild))
						{
							var eventArgs = TryGetUniqueId(hwnd, idObject, idChild, out var uniqueId)
								? CreateEventArgs(@event, uniqueId)
								: CreateEventArgs(@event);
							TextChangedInternal?.Invoke(this, eventArgs);
							TextChanged?.Invoke(this, eventArgs);
						}
						break;
					case IA2_EVENT_TEXT_CARET_MOVED:
						if (IsSelfOrDescendant(hwnd, idObject, idChild))
						{
							OnCaretMoved(hwnd, idObject, idChild);
						}
						break;
					case EVENT_OBJECT_FOCUS:
						if (IsSelf(hwnd, idObject, idChild))
						{
							var eventArgs = CreateEventArgs(@event);
							TextChangedInternal?.Invoke(this, eventArgs);
							TextChanged?.Invoke(this, eventArgs);
						}
						else
						{
							LostFocus?.Invoke(this, EventArgs.Empty);
						}
						break;
				}
			}
		}
		catch { }
	}

	private Accessible2? Accessible2FromEvent(HWND hwnd, int idObject, int idChild)
	{
		try
		{
			// https://learn.microsoft.com/windows/win32/winauto/obtaining-the-accessible-object-represented-by-a-hwineventhook-callback-function
			var hResult = PInvoke.AccessibleObjectFromEvent(hwnd, (uint)idObject, (uint)idChild, out var acc, out _);
			if (hResult == HRESULT.S_OK)
			{
				var result = Accessible2.FromIAccessible(acc);
				if (result != null)
				{
					return result;
				}
			}
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Filter out events, which are not raised of current document
	/// </summary>
	/// <param name="hwnd"></param>
	/// <param name="idObject"></param>
	/// <param name="idChild"></param>
	/// <returns>true, if event is self or descendant</returns>
	internal bool IsSelfOrDescendant(HWND hwnd, int idObject, int idChild)
	{
		var id = new AccessibleId(idObject, idChild);
		if (_id != null && id == _id.Value)
		{
			return true;
		}

		if (_isDescendantCache.TryGetValue(id, out var isAncestor))
		{
			return isAncestor;
		}

		var acc = Accessible2FromEvent(hwnd, idObject, idChild);

		if (acc != null)
		{
			using (acc)
			{
				return IsSelf(acc, id) || IsDescendant(acc, id);
			}
		}
		return false;
	}

	private bool IsDescendant(Accessible2 acc, AccessibleId id)
	{
		var isDescendant = false;
		try
		{
			//IsAncestorOf method may be very expensive for web pages with big dom tree, above 1500 elements
			//so we add cache for visited and known to be a decsendant nodes
			isDescendant = Accessible.IsAncestorOf(acc, (uniqueId) =>
			{
				if (_knownDescendants.ContainsValue(uniqueId))
				{
					return true;
				}

				return null;
			});
			_isDescendantCache[id] = isDescendant;
			if (isDescendant)
			{
				_knownDescendants[id] = acc.UniqueID;
			}
		}
		catch
		{
		}
		return isDescendant;
	}

	/// <summary>
	/// Filter out events, which are not raised of current document
	/// </summary>
	/// <param name="hwnd"></param>
	/// <param name="idObject"></param>
	/// <param name="idChild"></param>
	/// <returns>true, if event is raised by the document itself</returns>
	internal bool IsSelf(HWND hwnd, int idObject, int idChild)
	{
		var id = new AccessibleId(idObject, idChild);
		if (_id != null)
		{
			return id == _id;
		}

		using var acc = Accessible2FromEvent(hwnd, idObject, idChild);
		return acc != null && IsSelf(acc, id);
	}

	private bool IsSelf(Accessible2 acc, AccessibleId id)
	{
		try
		{
			if (acc.UniqueID == Accessible.UniqueID)
			{
				_id ??= id;
				return true;
			}
		}
		catch
		{
		}
		return false;
	}

	private bool TryGetUniqueId(HWND hwnd, int idObject, int idChild, out int uniqueId)
	{
		var id = new AccessibleId(idObject, idChild);
		if (_id != null && id == _id)
		{
			uniqueId = Accessible.UniqueID;
			return true;
		}

		if (_knownDescendants.TryGetValue(id, out uniqueId))
		{
			return true;
		}

		using var acc = Accessible2FromEvent(hwnd, idObject, idChild);
		if (acc != null)
		{
			uniqueId = acc.UniqueID;
			return true;
		}

		uniqueId = default;
		return false;
	}

	//workaround for apps which ignore TextChanged events when the typing is too fast e.g.
	//bing search box
	//chatgpt prompt editor
	private bool TypeTextAndWait(string text)
	{
		var textChanged = false;
		void onTextChanged(object? sender, TextChangedEventArgs e) { textChanged = true; }
		TextChangedInternal += onTextChanged;
		try
		{
			InputHelper.TypeText(text, Application.EditorInfo);
			if (!textChanged)
			{
				var sw = Stopwatch.StartNew();
				while (!textChanged && sw.ElapsedMilliseconds < 100)
				{
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}
		finally
		{
			TextChangedInternal -= onTextChanged;
		}
		return textChanged;
	}

	/// <summary>
	/// Given acc and the offset where a selection starts, follow embedded hyperlink objects
	/// to find the AccessibleText object and offset where the selection actually starts.
	/// </summary>
	private static bool TryFindSelectionStart(AccessibleText acc, int offset, out AccessibleText startObj, out int startOffset)
	{
		if (AutomationCommon.Utils.StartsWithEmbedCharacter(acc.GetText(offset, offset + 1)))
		{
			// selection inside hyperlink
			var hypertext = acc.AsAccessibleHypertext();
			var embeddedIndex = hypertext.GetHyperlinkIndex(offset);
			var embeddedObj = hypertext.GetHyperlink(embeddedIndex).AsAccessibleText();
			var embeddedOffset = 0;
			embeddedObj.GetSelection(0, out embeddedOffset);
			return TryFindSelectionStart(embeddedObj, embeddedOffset, out startObj, out startOffset);
		}
		else
		{
			// selected text not inside hyperlink, or large selection with only the: start/end offset inside a hyperlink
			startObj = acc;
			startOffset = offset;
			return true;
		}
	}

	/// <summary>
	/// Given acc and the offset of the last selected character, follow embedded hyperlink objects
	/// to find the AccessibleText object and offset where the selection actually ends.
	/// </summary>
	private static bool TryFindSelectionEnd(AccessibleText acc, int offset, out AccessibleText endObj, out int endOffset)
	{
		if (AutomationCommon.Utils.EndsWithEmbedCharacter(acc.GetText(offset, offset + 1)))
		{
			// selection inside hyperlink
			var hypertext = acc.AsAccessibleHypertext();
			var embeddedIndex = hypertext.GetHyperlinkIndex(offset);
			var embeddedObj = hypertext.GetHyperlink(embeddedIndex).AsAccessibleText();
			var selStart = 0;
			var embeddedOffset = embeddedObj.GetSelection(0, out selStart);
			return TryFindSelectionEnd(embeddedObj, embeddedOffset - 1, out endObj, out endOffset);
		}
		else
		{
			// selected text not inside hyperlink, or large selection with start/end offset inside: embed character
			endObj = acc;
			endOffset = offset + 1;
			return true;
		}
	}

	internal static TextChangedEventArgs CreateEventArgs(uint eventID, int? sourceUniqueId = null)
	{
		var action = eventID switch
		{
			IA2_EVENT_TEXT_INSERTED => TextChangeAction.Inserted,
			IA2_EVENT_TEXT_REMOVED => TextChangeAction.Removed,
			_ => TextChangeAction.Updated
		};

		return new TextChangedEventArgs
		{
			Action = action,
			SourceEvent = eventID,
			SourceUniqueId = sourceUniqueId
		};
	}

	private bool? IsKnownDescendant(int uniqueId)
	{
		if (_knownDescendants.ContainsValue(uniqueId))
		{
			return true;
		}
		return null;
	}

	protected abstract IEnumerable<IA2Paragraph> GetParagraphs();

	protected abstract IA2Range GetCaretRangeCore();

	/// <summary>
	/// Every document should define a set of IA2 objects for template structure.
	/// Here we reuse IA2 approach for all objects in document.
	/// </summary>
	/// <returns>Unique IA2Paragraph instance with its own underlaying Accessible2.
	/// Dispose it to clean magaged resources leaks.</returns>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private IEnumerable<IA2Paragraph> GetParagraphsImpl() =>
		GetParagraphs();

	/// <summary>
	/// if caret points to active/focus object, returns corresponding <see cref="IA2Range"/>,
	/// otherwise returns null
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private IA2Range? GetCaretRangeImpl()
	{
		try
		{
			return GetCaretRangeCore();
		}
		catch { }
		return null;
	}

	private readonly record struct AccessibleId(int ObjectId, int ChildId);
}
