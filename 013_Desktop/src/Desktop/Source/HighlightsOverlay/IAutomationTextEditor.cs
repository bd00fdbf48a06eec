/*
 * Text editor reached through an automation API: exposes its window handle, DPI mode, listener and
 * document text, raises activation, bounds, text and emptiness events, and accepts a paste.
 */
using System;
using AutomationCommon;
using MelmeFen.Utils;

namespace MelmeFen.HighlightsOverlay;

public interface IAutomationTextEditor : ITextEditor
{
	EditorInfo EditorInfo { get; }

	bool UsingSystemDpi { get; }

	nint Hwnd { get; }

	ITextEditorListener Listener { get; }

	bool IsEmpty { get; }

	string DocumentText { get; }

	bool CanGetDocumentText { get; }

	event EventHandler Activated;

	event EventHandler Deactivated;

	event EventHandler<PositionChangedEventArgs> BoundsChanged;

	event EventHandler BoundsChangedDebounced;

	event EventHandler DocumentTextChanged;

	event EventHandler IsEmptyChanged;

	void Paste();

	void OnActivated();

	void OnDeactivated();
}
