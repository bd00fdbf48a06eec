using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using CalnoVex;
using MelmeFen.HighlightsOverlay;
using TelroRia.SDK.Api;
using TelroRia.SDK.Model;
using Windows.Win32;

namespace BrideDor.InlineAssistant
{
    /// <summary>
    /// The snippets of the inline assistant: the user's start character typed in a document editor starts the handler, which
    /// loads the user's snippets and shows those whose name starts with what is typed after it in a <see cref="SnippetsPopupViewModel"/>;
    /// Up and Down choose one, Enter (or a click on one) replaces the start character and what follows it with its content.
    /// Escape or any key it does not allow ends it. Keys come on the raw-input and hook threads; the view model is changed
    /// through the given UI-thread runner only.
    /// </summary>
    public class SnippetShortcutHandler : IKeyboardShortcutHandler
    {
        public const string Feature = "SnippetInlineAssistant";

        private const int VK_BACK = 0x08;
        private const int VK_RETURN = 0x0D;
        private const int VK_SHIFT = 0x10;
        private const int VK_UP = 0x26;
        private const int VK_DOWN = 0x28;
        private const int VK_LSHIFT = 0xA0;
        private const int VK_RSHIFT = 0xA1;

        private readonly object _lock = new object();
        private readonly string _startCharacter;
        private readonly Func<int, string> _keyText;
        private readonly Func<SnippetFolderApi> _createApi;
        private readonly Action<string, string> _insertContent;
        private readonly Action<Action> _runOnUIThread;
        private bool _isActive;
        private string _typed = string.Empty;
        private List<SnippetFolderItemModel> _snippets = new List<SnippetFolderItemModel>();
        private List<SnippetFolderItemModel> _matches = new List<SnippetFolderItemModel>();
        private int _selected;

        /// <param name="startCharacter">The user's start character (<c>SnippetStartCharacter</c> of the user's details).</param>
        /// <param name="keyText">The text a virtual key types (<see cref="KeyText"/>).</param>
        /// <param name="createApi">Makes the API client the snippets are read through.</param>
        /// <param name="insertContent">Replaces the text typed before the caret with a snippet's content.</param>
        /// <param name="runOnUIThread">Runs an action on the UI thread.</param>
        public SnippetShortcutHandler(string startCharacter, Func<int, string> keyText, Func<SnippetFolderApi> createApi,
            Action<string, string> insertContent, Action<Action> runOnUIThread)
        {
            _startCharacter = startCharacter;
            _keyText = keyText;
            _createApi = createApi;
            _insertContent = insertContent;
            _runOnUIThread = runOnUIThread;
            ViewModel = new SnippetsPopupViewModel(Insert);
        }

        public string FeatureName => Feature;

        public Func<IOverlaidWindow> GetActiveWindowFunc { get; set; }

        /// <summary>What the popup shows; changed on the UI thread.</summary>
        public SnippetsPopupViewModel ViewModel { get; }

        public event EventHandler OnEnd;

        public bool IsKeyAllowedWhenPopupOpen(int virtualKey)
        {
            switch (virtualKey)
            {
                case VK_BACK:
                case VK_RETURN:
                case VK_UP:
                case VK_DOWN:
                case VK_SHIFT:
                case VK_LSHIFT:
                case VK_RSHIFT:
                    return true;
            }

            var text = _keyText(virtualKey);
            return text?.Length == 1 && char.IsLetterOrDigit(text[0]);
        }

        public bool HandleKey(int virtualKey)
        {
            SnippetFolderItemModel chosen = null;
            string searchText;
            lock (_lock)
            {
                if (!_isActive)
                {
                    if (_keyText(virtualKey) != _startCharacter)
                    {
                        return false;
                    }

                    _isActive = true;
                    _typed = string.Empty;
                    _selected = 0;
                    _snippets = new List<SnippetFolderItemModel>();
                    Update();
                    _ = OpenAsync();
                    return true;
                }

                searchText = _startCharacter + _typed;
                switch (virtualKey)
                {
                    case VK_UP:
                    case VK_DOWN:
                        if (_matches.Count > 0)
                        {
                            _selected = (_selected + (virtualKey == VK_UP ? _matches.Count - 1 : 1)) % _matches.Count;
                            Update();
                        }
                        return true;
                    case VK_RETURN:
                        chosen = _matches.Count > 0 ? _matches[_selected] : null;
                        _isActive = false;
                        break;
                    case VK_BACK when _typed.Length == 0:
                        // The start character is deleted.
                        _isActive = false;
                        break;
                    case VK_BACK:
                        _typed = _typed.Substring(0, _typed.Length - 1);
                        Update();
                        return false;
                    case VK_SHIFT:
                    case VK_LSHIFT:
                    case VK_RSHIFT:
                        return false;
                    default:
                        _typed += _keyText(virtualKey);
                        Update();
                        return false;
                }
            }

            _runOnUIThread(End);
            if (chosen == null)
            {
                return false;
            }

            _insertContent(searchText, chosen.Content);
            return true;
        }

        public void End()
        {
            lock (_lock)
            {
                _isActive = false;
            }

            ViewModel.IsOpen = false;
            OnEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The text a virtual key types in the keyboard layout of the foreground window, with the keyboard's state; null when it
        /// types none.
        /// </summary>
        public static unsafe string KeyText(int virtualKey)
        {
            Span<byte> keyState = stackalloc byte[256];
            PInvoke.GetKeyState(0); // brings this thread's copy of the keyboard state up to date
            if (!PInvoke.GetKeyboardState(keyState))
            {
                return null;
            }

            var layout = PInvoke.GetKeyboardLayout(PInvoke.GetWindowThreadProcessId(PInvoke.GetForegroundWindow(), out _));
            char* buffer = stackalloc char[8];
            // Flag 4: leaves the keyboard state (a pending dead key) as it is.
            var length = PInvoke.ToUnicodeEx((uint)virtualKey, 0, keyState, buffer, 8, 4, layout);
            return length > 0 ? new string(buffer, 0, length) : null;
        }

        // Called with the lock held.
        private void Update()
        {
            _matches = _snippets.Where(s => s.Name?.StartsWith(_typed, StringComparison.OrdinalIgnoreCase) == true).ToList();
            _selected = Math.Min(_selected, Math.Max(_matches.Count - 1, 0));
            var matches = _matches;
            var selected = matches.Count > 0 ? matches[_selected] : null;
            _runOnUIThread(() =>
            {
                ViewModel.Snippets = matches;
                ViewModel.SelectedSnippet = selected;
            });
        }

        private async Task OpenAsync()
        {
            try
            {
                var window = GetActiveWindowFunc?.Invoke();
                var caret = window == null ? Rectangle.Empty : await window.TextTaskRunner.InvokeAsync(() => window.GetCaretPosition());
                _runOnUIThread(() =>
                {
                    lock (_lock)
                    {
                        if (!_isActive)
                        {
                            return;
                        }
                    }

                    ViewModel.Caret = caret;
                    ViewModel.IsOpen = true;
                });

                var snippets = await Task.Run(() => _createApi().GetItemsAsync()).ConfigureAwait(false);
                lock (_lock)
                {
                    if (_isActive)
                    {
                        _snippets = snippets ?? new List<SnippetFolderItemModel>();
                        Update();
                    }
                }
            }
            catch (Exception ex)
            {
                _ = GlobalExceptionHandler.LogError(ex, nameof(SnippetShortcutHandler));
            }
        }

        // A click on a snippet, on the UI thread.
        private void Insert(SnippetFolderItemModel snippet)
        {
            string searchText;
            lock (_lock)
            {
                if (!_isActive || snippet == null)
                {
                    return;
                }

                searchText = _startCharacter + _typed;
                _isActive = false;
            }

            End();
            _insertContent(searchText, snippet.Content);
        }
    }
}
