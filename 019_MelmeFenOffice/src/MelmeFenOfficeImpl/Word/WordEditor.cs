/*
 * Wraps the Word text area of an Office window as an ITextEditor. It looks up the window handle
 * again on every property read, so Bounds, IsAvailable and IsFocused follow the current handle and
 * give an empty rectangle or false once it is zero. TypeText inserts text through the window's
 * selection and raises TextTyping before it and TextTyped after it, with IsTypingText true in
 * between.
 */
using System;
using System.Drawing;
using ManagedOffice;
using MelmeFen.Utils;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace MelmeFen.HighlightsOverlay;

public class WordEditor : ITextEditor
{
    private readonly BaseNativeWindow _officeWindow;

    public event EventHandler TextTyping;
    public event EventHandler TextTyped;

    public WordEditor(BaseNativeWindow officeWindow)
    {
        this._officeWindow = officeWindow;
    }

    public IntPtr Hwnd => _officeWindow.GetTextEditorHwnd();

    public Rectangle Bounds
    {
        get
        {
            var hwnd = Hwnd;
            if (hwnd != IntPtr.Zero)
            {
                return WindowsApi.GetWindowRectangle(hwnd);
            }
            return Rectangle.Empty;
        }
    }

    public bool IsAvailable => this.Hwnd != IntPtr.Zero;

    /// <summary>
    /// Counts as visible only while the Office window reports no full-page handle.
    /// </summary>
    public bool IsVisible => this._officeWindow.GetFullPageHwnd() == IntPtr.Zero;

    public bool IsFocused
    {
        get
        {
            IntPtr hwnd = this.Hwnd;
            return hwnd != IntPtr.Zero && hwnd == PInvoke.GetFocus();
        }
    }

    public bool IsTypingText { get; private set; }

    public void TypeText(string text, bool moveCaretToStart, bool prependSpace)
    {
        // Any other window type is skipped: nothing is typed and neither event fires.
        if (_officeWindow.Window is ManagedWindow managedWindow)
        {
            IsTypingText = true;
            try
            {
                TextTyping?.Invoke(this, EventArgs.Empty);
                using (ManagedSelection selection = managedWindow.Selection)
                {
                    if (moveCaretToStart)
                    {
                        selection.Start = 0;
                        selection.ManagedObject.Collapse(System.Type.Missing);
                    }

                    if (prependSpace)
                    {
                        using (var managedRange = selection.Range)
                        {
                            managedRange.MoveStart(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, -1);
                            var charactersBeforeSelection = managedRange.Text;
                            // The range now holds the one character before the caret, so "foo"
                            // typed after "a" becomes " foo", but not after a space or a paragraph
                            // mark.
                            if (charactersBeforeSelection != " " && charactersBeforeSelection != "\r")
                            {
                                text = " " + text;
                            }
                        }
                    }

                    selection.TypeText(text);
                }
            }
            finally
            {
                // This runs in finally so the flag clears and TextTyped fires even if typing
                // throws.
                IsTypingText = false;
                TextTyped?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
