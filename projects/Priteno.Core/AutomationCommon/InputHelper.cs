using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using IA2Text;

using Windows.Win32;
using Windows.Win32.UI.Input.KeyboardAndMouse;

namespace AutomationCommon
{
    /// <summary>
    /// Types into the focused editor with real keyboard input (SendInput), for editors whose text can't be set through
    /// their accessibility interfaces. The input goes to whatever window has the keyboard focus.
    /// </summary>
    public static class InputHelper
    {
        /// <summary>
        /// Types text into the focused editor. Characters are sent as Unicode keystrokes; line breaks become Enter,
        /// or Shift+Enter where Enter would send a chat message, or a space in single-line fields.
        /// </summary>
        /// <param name="text">The text to type; nothing is typed when null or empty.</param>
        /// <param name="editorInfo">The editor typed into, which decides how line breaks are typed; may be null.</param>
        /// <exception cref="Win32Exception">The input could not be sent (e.g. the focused window belongs to an elevated process).</exception>
        public static void TypeText(string text, EditorInfo editorInfo)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var lineBreak = GetLineBreakMode(editorInfo);
            var keys = new List<INPUT[]>(text.Length);

            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];

                switch (c)
                {
                    case '\r':
                        if (i + 1 < text.Length && text[i + 1] == '\n')
                        {
                            i++;
                        }
                        keys.Add(LineBreak(lineBreak));
                        break;

                    case '\n':
                    case '\u2029': // paragraph separator
                        keys.Add(LineBreak(lineBreak));
                        break;

                    case '\v': // Word's manual line break
                    case '\u2028': // line separator
                        keys.Add(LineBreak(lineBreak == LineBreakMode.Space ? LineBreakMode.Space : LineBreakMode.ShiftEnter));
                        break;

                    default:
                        // Surrogate pairs are sent as two Unicode keystrokes, as the system expects.
                        keys.Add(new[] { UnicodeKey(c, keyUp: false), UnicodeKey(c, keyUp: true) });
                        break;
                }
            }

            Send(keys);
        }

        /// <summary>
        /// Presses Backspace in the focused editor.
        /// </summary>
        /// <exception cref="Win32Exception">The input could not be sent.</exception>
        public static void TypeBackspace()
        {
            Send(new[] { Press(VK_BACK, ScanBack, extended: false) });
        }

        /// <summary>
        /// Presses Delete in the focused editor.
        /// </summary>
        /// <exception cref="Win32Exception">The input could not be sent.</exception>
        public static void TypeDelete()
        {
            Send(new[] { Press(VK_DELETE, ScanDelete, extended: true) });
        }

        private enum LineBreakMode
        {
            Enter,
            ShiftEnter,
            Space
        }

        private static LineBreakMode GetLineBreakMode(EditorInfo editorInfo)
        {
            if (editorInfo == null)
            {
                return LineBreakMode.Enter;
            }

            // Single-line fields: Enter would submit the form or move on.
            if (editorInfo.Type is EditorType.Header or EditorType.Subject or EditorType.URL ||
                editorInfo.HtmlEditorType == HtmlEditorType.Input)
            {
                return LineBreakMode.Space;
            }

            // Chat apps: Enter sends the message, Shift+Enter starts a new line.
            if (editorInfo.App is EditorApp.Teams or EditorApp.Slack)
            {
                return LineBreakMode.ShiftEnter;
            }

            return LineBreakMode.Enter;
        }

        private static INPUT[] LineBreak(LineBreakMode mode)
        {
            switch (mode)
            {
                case LineBreakMode.Space:
                    return new[] { UnicodeKey(' ', keyUp: false), UnicodeKey(' ', keyUp: true) };

                case LineBreakMode.ShiftEnter:
                    return new[]
                    {
                        VirtualKey(VK_SHIFT, ScanLeftShift, extended: false, keyUp: false),
                        VirtualKey(VK_RETURN, ScanReturn, extended: false, keyUp: false),
                        VirtualKey(VK_RETURN, ScanReturn, extended: false, keyUp: true),
                        VirtualKey(VK_SHIFT, ScanLeftShift, extended: false, keyUp: true)
                    };

                default:
                    return Press(VK_RETURN, ScanReturn, extended: false);
            }
        }

        private static INPUT[] Press(ushort virtualKey, ushort scanCode, bool extended) =>
            new[] { VirtualKey(virtualKey, scanCode, extended, keyUp: false), VirtualKey(virtualKey, scanCode, extended, keyUp: true) };

        private static INPUT UnicodeKey(char c, bool keyUp) =>
            INPUT.KeyboardInput(new KEYBDINPUT
            {
                wVk = 0,
                wScan = c,
                dwFlags = KEYEVENTF_UNICODE | (keyUp ? KEYEVENTF_KEYUP : 0)
            });

        private static INPUT VirtualKey(ushort virtualKey, ushort scanCode, bool extended, bool keyUp) =>
            INPUT.KeyboardInput(new KEYBDINPUT
            {
                wVk = virtualKey,
                wScan = scanCode,
                dwFlags = (extended ? KEYEVENTF_EXTENDEDKEY : 0) | (keyUp ? KEYEVENTF_KEYUP : 0)
            });

        /// <summary>
        /// Sends the keystrokes, several per SendInput call; a call's events reach the input queue without other
        /// input in between, and a keystroke (a key's down and up events, with its modifier) is never split between calls.
        /// </summary>
        private static void Send(IReadOnlyList<INPUT[]> keys)
        {
            var size = Marshal.SizeOf<INPUT>();
            var batch = new List<INPUT>(MaxInputsPerCall);

            foreach (var key in keys)
            {
                if (batch.Count > 0 && batch.Count + key.Length > MaxInputsPerCall)
                {
                    SendBatch(batch, size);
                }

                batch.AddRange(key);
            }

            if (batch.Count > 0)
            {
                SendBatch(batch, size);
            }
        }

        private static void SendBatch(List<INPUT> batch, int size)
        {
            var inputs = batch.ToArray();
            batch.Clear();

            var sent = PInvoke.SendInput(new Span<INPUT>(inputs), size);
            if (sent != inputs.Length)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), $"SendInput sent {sent} of {inputs.Length} input events");
            }
        }

        private const int MaxInputsPerCall = 256;

        private const ushort VK_BACK = 0x08;
        private const ushort VK_RETURN = 0x0D;
        private const ushort VK_SHIFT = 0x10;
        private const ushort VK_DELETE = 0x2E;

        private const ushort ScanBack = 0x0E;
        private const ushort ScanReturn = 0x1C;
        private const ushort ScanLeftShift = 0x2A;
        private const ushort ScanDelete = 0x53;

        private const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const uint KEYEVENTF_KEYUP = 0x0002;
        private const uint KEYEVENTF_UNICODE = 0x0004;
    }
}
