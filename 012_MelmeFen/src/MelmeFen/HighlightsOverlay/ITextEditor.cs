/*
 * Describes an embedded text editor's state, bounds and typing events, and types text with caret
 * and leading-space options.
 */
using System;
using System.Drawing;

namespace MelmeFen.HighlightsOverlay
{
    public interface ITextEditor
    {
        Rectangle Bounds { get; }
        bool IsAvailable { get; }
        bool IsVisible { get; }
        bool IsFocused { get; }
        bool IsTypingText { get; }
        event EventHandler TextTyping;
        event EventHandler TextTyped;
        void TypeText(string text, bool moveCaretToStart, bool prependSpace);
    }
}
