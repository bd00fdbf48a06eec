/*
 * Reports whether an editor window is active and moves keyboard focus to it. It combines Win32
 * foreground-window checks with the UI Automation keyboard-focus state of the editor element. The
 * public members delegate to private inlined helpers, and GetActive is virtual so a subclass can
 * replace the activity test.
 */
using MethodBoundaryAspect.Fody.Attributes;
using PRITENOTextObjectModel;
using System;

using Windows.Win32;
using Windows.Win32.Foundation;
using System.Runtime.CompilerServices;
using UIAutomationClient;

namespace UIAText
{
    public class UIAWindow : UIAObject, IWindow, IDisposable
    {

        internal UIAWindow(IUIAutomationElement editor, UIAApplication application) : 
            base(suppressDispose: true)
        {
            Editor = editor;
            Application = application;
        }
        
        #region Implementation

        [UIAOperation]
        public bool Active
        {
            get => ActiveCore();
        }

        [UIAOperation]
        public void SetFocus()
        {
            SetFocusCore();
        }
        #endregion

        #region Implementation

        public override UIAApplication Application { get; }

        IApplication IWindow.Application => Application;

        protected IUIAutomationElement Editor { get; }

        /// <summary>
        /// Tri-state result: null when the application has neither a window handle nor a parent
        /// handle, and false when there is no foreground window. It is true when either handle
        /// equals the foreground window or IsChild reports it as a descendant of the foreground
        /// window, and false otherwise.
        /// </summary>
        protected bool? IsHwndInForeground
        {
            get
            {
                HWND wordWindow = (HWND)Application.WindowHandle;
                HWND wordParentWindow = (HWND)Application.ParentWindowHandle;
                if (wordWindow.IsNull && wordParentWindow.IsNull)
                {
                    return null;
                }
                else
                {
                    HWND foregroundWindow = PInvoke.GetForegroundWindow();
                    if (foregroundWindow.IsNull)
                    {
                        return false;
                    }
                    else
                    {
                        if (!wordWindow.IsNull)
                        {
                            if (foregroundWindow == wordWindow || PInvoke.IsChild(foregroundWindow, wordWindow))
                            {
                                return true;
                            }
                        }

                        if (!wordParentWindow.IsNull)
                        {
                            if (foregroundWindow == wordParentWindow || PInvoke.IsChild(foregroundWindow, wordParentWindow))
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                }
            }
        }

        protected virtual bool GetActive()
        {
            // Only a definite false short-circuits; null, meaning no handles are known, falls
            // through to the keyboard-focus check, so activity then rests on UI Automation alone.
            if (IsHwndInForeground == false)
            {
                return false;
            }

            //Also check if it has focus
            return Convert.ToBoolean(Editor.GetOrDefault(x => x.CurrentHasKeyboardFocus, 0));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool ActiveCore() => GetActive();

        /// <summary>
        /// Focus is set on the UI Automation editor element, not on the Win32 window handles that
        /// IsHwndInForeground inspects.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void SetFocusCore() => Editor.SetFocus();

        #endregion
    }
}
