/*
 * Intercepts keystrokes for the inline assistant through a global low-level keyboard hook, acting
 * on them only while a shortcut handler is active. Handlers are registered at most one per runtime
 * type, and BeginHook also subscribes to raw-input key-down events. The hook is installed on a
 * dedicated STA worker thread whose dispatcher pumps the messages the hook needs. Each key-down is
 * offered to the active handler, which may swallow it, while a disallowed key ends that handler.
 * When the handler raises OnEnd, the active handler is cleared, the hook is removed and the worker
 * thread is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;
using AutomationCommon;
using CalnoVex;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace BrideDor.InlineAssistant
{
    public static partial class KeyboardHooker
    {
        private const uint WM_KEYDOWN = 0x0100;

        /// <summary>
        /// Any nonzero return from a low-level hook stops the key from reaching later hooks and the
        /// target window; 1 is used for that.
        /// </summary>
        private static readonly IntPtr SwallowKeyPtr = new(1);
        /// <summary>
        /// Kept in a static field so the delegate passed to native code is not collected while the
        /// hook is installed.
        /// </summary>
        private static readonly HOOKPROC _keyboardHookProc = KeyboardHookCallback;

        private static HHOOK _keyboardHookId;
        private static Func<IOverlaidWindow> GetActiveWindowFunc;
        private static readonly List<IKeyboardShortcutHandler> _handlers = new List<IKeyboardShortcutHandler>();
        private static IKeyboardShortcutHandler _activeHandler;
        private static WorkerThread _hookThread;

        public static void BeginHook(Func<IOverlaidWindow> getActiveWindowFunc)
        {
            GetActiveWindowFunc = getActiveWindowFunc;
            RawInputManager.Current.KeyDown += OnRawInputKeyDown;
        }

        public static void AddHandler(IKeyboardShortcutHandler handler)
        {
            // Duplicates are judged by runtime type, so a second handler of the same class is
            // ignored. The handler receives the window lookup stored at this moment, which is
            // whatever BeginHook last set.
            if (!_handlers.Any(h => h.GetType() == handler.GetType()))
            {
                handler.GetActiveWindowFunc = GetActiveWindowFunc;
                _handlers.Add(handler);
            }
        }

        public static void ClearAllHandlers()
        {
            _handlers.Clear();
        }

        public static void RemoveHandler(string featureName)
        {
            var handler = _handlers.FirstOrDefault(h => h.FeatureName == featureName);
            if (handler != null)
            {
                _handlers.Remove(handler);
            }
        }
        
        public static void EndActiveHandler()
        {
            // Copied to a local so the queued call still ends this handler even if the field is
            // cleared before it runs.
            var activeHandler = _activeHandler;
            if (activeHandler != null)
            {
                TaskRunner.Instance.Dispatcher.BeginInvokeIfRequired(() => activeHandler.End());
            }
        }

        public static void EndHook()
        {
            RawInputManager.Current.KeyDown -= OnRawInputKeyDown;
        }

        private static LRESULT KeyboardHookCallback(int code, WPARAM wParam, LPARAM lParam)
        {
            try
            {
                // Code 0 is HC_ACTION; other codes and key-up messages fall through to the next
                // hook untouched.
                if (code == 0 && wParam.Value == WM_KEYDOWN && _activeHandler != null && IsFocusInDocumentTextEditor())
                {
                    unsafe
                    {
                        Span<byte> currentKeyState = stackalloc byte[256];
                        if (PInvoke.GetKeyboardState(currentKeyState))
                        {
                            var s = Marshal.PtrToStructure<KBDLLHOOKSTRUCT>(lParam);
                            int virtualKey = (int)s.vkCode;
                            // An allowed key goes to the handler, which returns true to swallow
                            // it. Any other key ends the handler and still passes through to the
                            // next hook.
                            if (_activeHandler.IsKeyAllowedWhenPopupOpen(virtualKey))
                            {
                                bool swallowKey = _activeHandler.HandleKey(virtualKey);
                                if (swallowKey)
                                {
                                    return (LRESULT)SwallowKeyPtr;
                                }
                            }
                            else
                            {
                                EndActiveHandler();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
            }

            // Reached for ignored, unswallowed or failed keys, so other hooks and the application
            // still see them.
            return PInvoke.CallNextHookEx(_keyboardHookId, code, wParam, lParam);
        }

        private static void SetHookForActiveHandler()
        {
            _hookThread = new WorkerThread("Hook Worker", ApartmentState.STA);
            _hookThread.Dispatcher.UnhandledException += OnHookThreadUnhandledException;
            // A low-level hook calls back on the thread that installed it, so installation runs on
            // the worker thread whose dispatcher keeps pumping messages.
            _hookThread.Dispatcher.Invoke(() =>
            {
                if (_keyboardHookId.IsNull)
                {
                    _keyboardHookId = PInvoke.SetWindowsHookEx(WINDOWS_HOOK_ID.WH_KEYBOARD_LL, _keyboardHookProc, HINSTANCE.Null, 0);
                }
            });
        }

        private static void UnhookForActiveHandler()
        {
            if (_hookThread != null)
            {
                // Send priority runs the unhook ahead of other queued work before the thread is
                // disposed.
                _hookThread.Dispatcher.Invoke(() =>
                {
                    if (!_keyboardHookId.IsNull)
                    {
                        PInvoke.UnhookWindowsHookEx(_keyboardHookId);
                        _keyboardHookId = HHOOK.Null;
                    }
                }, DispatcherPriority.Send);

                _hookThread.Dispose();
                _hookThread = null;
            }
        }
        
        private static void OnHookThreadUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled means hook-thread failures are logged rather than
            // propagated.
            e.Handled = true;
            GlobalExceptionHandler.LogError(e.Exception, nameof(KeyboardHooker));
        }

        private static bool IsFocusInDocumentTextEditor()
        {
            var window = GetActiveWindowFunc.Invoke();
            // A null window, or one without inline assistant support, yields false.
            return window is { SupportsInlineAssistant: true };
        }

        private static void OnHandlerEnd(object sender, EventArgs e)
        {
            if (_activeHandler != null)
            {
                // Detaching first means a repeated OnEnd from this handler no longer reaches here.
                _activeHandler.OnEnd -= OnHandlerEnd;
                _activeHandler = null;
                UnhookForActiveHandler();
            }
        }
    }
}
