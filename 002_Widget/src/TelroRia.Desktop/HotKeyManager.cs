/*
 * Registers a global Alt+Shift+K hot key (no auto-repeat) through a hidden message-only window on
 * a dedicated STA worker thread, and raises Spark on TaskRunner's dispatcher when it fires. Start
 * and Stop are counted, so only the step from zero to one registers and the step from one to zero
 * unregisters. Initialize is queued at Send priority in the constructor, ahead of any later
 * registration call, so the window exists when RegisterHotKey runs on its own thread.
 */
using AutomationCommon;
using log4net.Core;
using CalnoVex;
using MelmeFen.Utils;
using System;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Input.KeyboardAndMouse;

namespace ZallaFen
{
    internal class HotKeyManager
    {
        private const int SparkId = 0x9000;

        private readonly WorkerThread _thread;
        private HotKeyReceiverWindow _receiverWindow;
        /// <summary>
        /// Count of Start calls not yet matched by Stop; it never goes below zero.
        /// </summary>
        private int _isEnabledLevel;

        private HotKeyManager()
        {
            _thread = new WorkerThread("Hot Key Thread", ApartmentState.STA);
            _thread.Dispatcher.UnhandledException += OnUnhandledException;
            _thread.Dispatcher.BeginInvoke(new Action(Initialize), DispatcherPriority.Send);
        }

        public void Start()
        {
            var isEnabled = IsEnabled;
            _isEnabledLevel++;
            // Enabled state is compared before and after the increment, so nested Start calls
            // register only once.
            if (IsEnabled && !isEnabled)
            {
                _thread.Dispatcher.BeginInvoke(new Action(delegate
                {
                    PInvoke.RegisterHotKey(
                        (HWND)_receiverWindow.Handle,
                        SparkId,
                        HOT_KEY_MODIFIERS.MOD_ALT | HOT_KEY_MODIFIERS.MOD_SHIFT | HOT_KEY_MODIFIERS.MOD_NOREPEAT,
                             'K');
                }), DispatcherPriority.Send);
            }
        }

        public void Stop()
        {
            var isEnabled = IsEnabled;
            _isEnabledLevel--;
            // Surplus Stop calls are clamped, so a later single Start still registers.
            if (_isEnabledLevel < 0)
            {
                _isEnabledLevel = 0;
            }

            if (!IsEnabled & isEnabled)
            {
                _thread.Dispatcher.BeginInvoke(new Action(delegate
                {
                    PInvoke.UnregisterHotKey((HWND)_receiverWindow.Handle, SparkId);
                }), DispatcherPriority.Send);
            }
        }

        public static HotKeyManager Current { get; } = new HotKeyManager();

        public bool IsEnabled => _isEnabledLevel > 0;

        public event EventHandler Spark;

        private void Initialize()
        {
            _receiverWindow = new HotKeyReceiverWindow();
            _receiverWindow.HotKey += OnHotKey;
        }

        private void OnHotKey(object sender, int id)
        {
            switch (id)
            {
                case SparkId:
                    RaiseHotKeyEvent(Spark);
                    break;
            }
        }

        private void RaiseHotKeyEvent(EventHandler handler)
        {
            if (handler != null)
            {
                // The handler runs on TaskRunner's dispatcher, not on the hot-key thread.
                TaskRunner.Instance.Dispatcher.BeginInvoke(new Action(() => handler(this, EventArgs.Empty)), DispatcherPriority.Send);
            }
        }

        private void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marked handled so an exception logs an error but does not end the worker thread's
            // dispatcher.
            e.Handled = true;
            GlobalExceptionHandler.LogError(e.Exception, "HotKeyManager");
        }

        private class HotKeyReceiverWindow : NativeWindow
        {
            public event EventHandler<int> HotKey;

            public HotKeyReceiverWindow()
            {
                // Parenting to HWND_MESSAGE creates a message-only window that receives WM_HOTKEY
                // but is never shown.
                CreateHandle(new CreateParams { Parent = (IntPtr)HWND.HWND_MESSAGE });
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == PInvoke.WM_HOTKEY)
                {
                    // wParam carries the id that was passed to RegisterHotKey.
                    HotKey?.Invoke(this, (int)m.WParam);
                }

                base.WndProc(ref m);
            }
        }
    }
}
