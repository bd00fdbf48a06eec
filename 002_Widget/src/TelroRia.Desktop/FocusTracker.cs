/*
 * Tracks which element has keyboard focus in other processes and which top-level window is in the
 * foreground, and raises FocusChanged and ForegroundWindowChanged. Two sources feed it: a UI
 * Automation focus handler, and out-of-context WinEvent hooks for object focus and foreground
 * changes, where some window classes are read through IAccessible2 text. Both focus paths go
 * through UpdateForegroundProcess, which applies the IntegrationOptions filters and records the
 * last foreground process and app. FocusChanged carries an AutomationElementInfo, an
 * accessible-text object or null. The constructor and Dispose must run on the automation thread,
 * and a UIA event already superseded by a newer one is dropped.
 */
using AutomationCommon;
using UIAutomationClient;
using log4net;
using ManagedIAccessible2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using UIAText;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Accessibility;
using Windows.Win32.UI.WindowsAndMessaging;
using static Windows.Win32.PInvoke;
using HWND = Windows.Win32.Foundation.HWND;

namespace ZallaFen
{
    public class FocusTracker : IUIAutomationFocusChangedEventHandler, IDisposable, IFocusTracker
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(FocusTracker));

        /// <summary>
        /// Kept in a field so the delegate given to the native hooks stays referenced for the life
        /// of this object.
        /// </summary>
        private readonly WINEVENTPROC _winEventProc;
        /// <summary>
        /// Holds one handle per SetWinEventHook call; Dispose disposes and clears them all.
        /// </summary>
        private readonly List<UnhookWinEventSafeHandle> _winEventHandles = new List<UnhookWinEventSafeHandle>();
        private readonly IUIAutomation6 _uia;
        /// <summary>
        /// Used for UIA focus events and CheckUIAFocus: process id, framework id, keyboard-focus
        /// flag and legacy IAccessible availability.
        /// </summary>
        private readonly IUIAutomationCacheRequest _minimalCacheRequest;
        /// <summary>
        /// Used for the element that is actually forwarded, including TextPattern, which
        /// OnUIAFocusChanged requires to be non-null.
        /// </summary>
        private readonly IUIAutomationCacheRequest _fullCacheRequest;
        /// <summary>
        /// Set only after both hooks and the UIA handler exist, so ShouldTrackFocusChange drops any
        /// focus event that arrives while the constructor is still running.
        /// </summary>
        private readonly bool _initialized;
        private readonly object _lastFocusedElementLock = new object();
        private AutomationElementInfo _lastFocusedElement;
        /// <summary>
        /// Set when UpdateForegroundWindow cannot resolve a window's process; the next
        /// EVENT_OBJECT_FOCUS clears it and retries once with the then-current foreground window.
        /// </summary>
        private bool _updateForegroundWindowOnFocusChange;

        public FocusTracker()
        {
            // Throws unless the caller is on the automation thread.
            AutomationThread.Current.VerifyAccess();

            using (var currentProcess = Process.GetCurrentProcess())
            {
                OwnProcessId = currentProcess.Id;

                // Init UIA
                _uia = UIAHelper.CreateAutomation();
                _minimalCacheRequest = CreateMinimalCacheRequest();
                _fullCacheRequest = CreateFullCacheRequest();

                // From here HandleFocusChangedEvent can fire, and its elements arrive with the
                // minimal cache already filled.
                _uia.AddFocusChangedEventHandler(_minimalCacheRequest, this);

                // We use IA2 until UIA has support for Chrome/MSTeams
                _winEventProc = WinEventProc;
                // Process and thread ids of 0 hook every process and thread; out-of-context
                // delivery calls WinEventProc in this process rather than inside the target.
                _winEventHandles.Add(PInvoke.SetWinEventHook(EVENT_OBJECT_FOCUS, EVENT_OBJECT_FOCUS, null, _winEventProc, 0, 0, WINEVENT_OUTOFCONTEXT));
                _winEventHandles.Add(PInvoke.SetWinEventHook(EVENT_SYSTEM_FOREGROUND, EVENT_SYSTEM_FOREGROUND, null, _winEventProc, 0, 0, WINEVENT_OUTOFCONTEXT));
                // Seeds ForegroundWindow before any foreground event has arrived.
                UpdateForegroundWindow(PInvoke.GetForegroundWindow());
                _initialized = true;

                // Queued at Send priority on the constructing thread's dispatcher, so the current
                // focus is reported only after the constructor returns and handlers can be
                // attached.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(CheckFocus), DispatcherPriority.Send);
            }
        }

        public int OwnProcessId { get; }

        private bool ShouldTrackFocusChange => _initialized;

        public event EventHandler<FocusChangedEventArgs> FocusChanged;
        public event EventHandler ForegroundWindowChanged;

        public WindowInfo ForegroundWindow { get; private set; }

        internal ProcessInfo LastForegroundProcess { get; private set; }

        internal ProcessInfo LastForegroundApp { get; private set; }

        /// <summary>
        /// UIA handler threads write this while the automation thread reads it in IsStale, so both
        /// directions take the lock; comparison is by reference.
        /// </summary>
        private AutomationElementInfo LastFocusedElement
        {
            get
            {
                lock (_lastFocusedElementLock)
                {
                    return _lastFocusedElement;
                }
            }
            set
            {
                lock (_lastFocusedElementLock)
                {
                    _lastFocusedElement = value;
                }
            }
        }

        AutomationElementInfo IFocusTracker.CachedFocusedElement => LastFocusedElement;

        /// <summary>
        /// Must run on the automation thread; UIA is released first, then the hooks are removed,
        /// and only then is the callback delegate passed to WinEventHelper.DelayGC.
        /// </summary>
        public void Dispose()
        {
            AutomationThread.Current.VerifyAccess();

            _uia.Dispose();

            _winEventHandles.ForEach(x => x.Dispose());
            _winEventHandles.Clear();

            WinEventHelper.DelayGC(_winEventProc);
        }

        /// <summary>
        /// Exceptions are swallowed so a failure with one element never propagates back into the UI
        /// Automation caller.
        /// </summary>
        void IUIAutomationFocusChangedEventHandler.HandleFocusChangedEvent(IUIAutomationElement sender)
        {
            try
            {
                OnUIAFocusChanged(sender);
            }
            catch (Exception)
            {
            }
        }

        private IUIAutomationCacheRequest CreateMinimalCacheRequest()
        {
            var cacheRequest = _uia.CreateCacheRequest();
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_ProcessIdPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_FrameworkIdPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_HasKeyboardFocusPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_IsLegacyIAccessiblePatternAvailablePropertyId);
            return cacheRequest;
        }

        private IUIAutomationCacheRequest CreateFullCacheRequest()
        {
            var cacheRequest = _uia.CreateCacheRequest();
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_ProcessIdPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_FrameworkIdPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_NamePropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_ControlTypePropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_AutomationIdPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_NativeWindowHandlePropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_ClassNamePropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_ProviderDescriptionPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_IsPasswordPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_BoundingRectanglePropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_IsValuePatternAvailablePropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_ValueIsReadOnlyPropertyId);
            cacheRequest.AddProperty(UIA_PropertyIds.UIA_IsLegacyIAccessiblePatternAvailablePropertyId);
            cacheRequest.AddPattern(UIA_PatternIds.UIA_TextPatternId);
            return cacheRequest;
        }

        /// <summary>
        /// Events without a window handle are ignored before any work is done.
        /// </summary>
        private void WinEventProc(HWINEVENTHOOK hWinEventHook, uint @event, HWND hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
        {
            if (hwnd.IsNull)
            {
                return;
            }

            try
            {
                switch (@event)
                {
                    case EVENT_OBJECT_FOCUS:
                        // One-shot retry for a foreground window whose process could not be
                        // resolved earlier; clearing the flag first keeps it from repeating on
                        // every focus event.
                        if (_updateForegroundWindowOnFocusChange)
                        {
                            _updateForegroundWindowOnFocusChange = false;
                            UpdateForegroundWindow(PInvoke.GetForegroundWindow());
                        }

                        if (ShouldTrackFocusChange)
                        {
                            // The process comes from the window handle, which may differ from the
                            // focused element's process in multi-process apps.
                            var process = UpdateForegroundProcess(hwnd, out var ignoreProcess, out var ignoreFocusChange);

                            // Processes on the ignore-focus-change list produce no event at all,
                            // not even a null one.
                            if (ignoreFocusChange)
                            {
                                return;
                            }

                            if (!ignoreProcess)
                            {
                                // Class names are read up to 256 characters, and an empty string
                                // is used when none can be read.
                                var className = PInvoke.GetClassName(hwnd, 256) ?? string.Empty;

                                // For this process and class combination the accessible object is
                                // only probed: the Accessible2 result is discarded and control
                                // falls through to the null-element event below.
                                if (ShouldProbeForIA2(process, className))
                                {
                                    // Slower version than Accessible2.FromEvent
                                    if (PInvoke.AccessibleObjectFromEvent(hwnd, (uint) idObject, (uint) idChild,
                                        out var target, out var instance) == HRESULT.S_OK)
                                    {
                                        Accessible2.FromIAccessible(target);
                                    }
                                }
                                else if (WindowSupportsIA2(className))
                                {
                                    if (PInvoke.AccessibleObjectFromEvent(hwnd, (uint) idObject, (uint) idChild,
                                        out var target, out var instance) == HRESULT.S_OK)
                                    {
                                        // When the object exposes accessible text, that object
                                        // becomes the event payload and the method returns;
                                        // otherwise a null-element event follows.
                                        var accText = AccessibleText.FromIAccessible(target);
                                        if (accText != null)
                                        {
                                            RaiseFocusChanged(accText, process);
                                            return;
                                        }
                                    }
                                }
                            }

                            // Ignored processes, other window classes and failed lookups all
                            // report a null element together with the process, which may itself be
                            // null.
                            RaiseFocusChanged(null, process);
                        }

                        break;
                    case EVENT_SYSTEM_FOREGROUND:
                        // Hidden windows that become foreground leave ForegroundWindow unchanged.
                        var isVisible = PInvoke.IsWindowVisible(hwnd);

                        if (isVisible)
                        {
                            UpdateForegroundWindow(hwnd);
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the new element as LastFocusedElement before anything else, so any later event
        /// makes this one stale. It resolves a fully cached element and raises FocusChanged
        /// asynchronously on the automation thread.
        /// </summary>
        private void OnUIAFocusChanged(IUIAutomationElement focusedElement)
        {
            if (!ShouldTrackFocusChange)
            {
                return;
            }

            var focusedElementInfo = new AutomationElementInfo(focusedElement);

            LastFocusedElement = focusedElementInfo;

            var raiseFocusChanged = true;
            AutomationElementInfo focusedElementForEvent = null;
            // The process is looked up from the process id in the element's minimal cache.
            var process = UpdateForegroundProcess(focusedElementInfo.ProcessId, out var ignoreProcess, out var ignoreFocusChange);

            if (ignoreFocusChange)
            {
                return;
            }

            // Elements whose framework id ShouldIgnoreElement rejects are handled exactly like
            // elements of an ignored process.
            ignoreProcess |= ShouldIgnoreElement(focusedElementInfo);
            if (!ignoreProcess)
            {
                var element = GetFocusedElement();
                // If a newer focus event replaced LastFocusedElement while GetFocusedElement ran,
                // this event raises nothing, even with a null element.
                if (IsStale())
                {
                    ignoreProcess = true;
                    raiseFocusChanged = false;
                }
                else
                {
                    var elementInfo = new AutomationElementInfo(element);
                    // An element is forwarded only if it has a runtime id, a framework that is not
                    // ignored, and a cached TextPattern; anything else falls back to a
                    // null-element event.
                    if (!elementInfo.HasRuntimeId || ShouldIgnoreElement(elementInfo) || elementInfo.TextPattern == null)
                    {
                        // Some Chromium-based apps return the window itself - ignore these.
                        ignoreProcess = true;
                    }
                    else
                    {
                        focusedElementForEvent = elementInfo;
                    }
                }

                // The fully cached element is released only when it is not being forwarded.
                if (ignoreProcess)
                {
                    ReleaseFocusedElement(element);
                }
            }

            if (ignoreProcess)
            {
                // Ignored elements that support legacy IAccessible raise nothing; other ignored
                // elements still raise FocusChanged with a null element.
                if(focusedElement.GetCachedPropertyValueOrDefault<bool>(UIA_PropertyIds.UIA_IsLegacyIAccessiblePatternAvailablePropertyId))
                {
                    raiseFocusChanged = false;
                }

                ReleaseFocusedElement(focusedElement);
            }

            if (raiseFocusChanged)
            {
                // Staleness is checked again when the queued action runs, so in a burst of focus
                // changes only the latest element is reported.
                AutomationThread.Current.BeginInvoke(() =>
                {
                    if (!IsStale())
                    {
                        RaiseFocusChanged(focusedElementForEvent, process);
                    }
                });
            }

            // Each event creates a new AutomationElementInfo, so reference inequality means
            // another event has stored its own element since this one.
            bool IsStale() => focusedElementInfo != LastFocusedElement;
            // For two named processes, when the focused element has the given automation id, the
            // method searches its descendants for a "_WwG" class element. Otherwise it asks UIA
            // for the current focus if the cached flag says this element lacks keyboard focus, or
            // refreshes this element's cache.
            IUIAutomationElement GetFocusedElement()
            {
                if (process.Name.Equals("HxOutlook", StringComparison.OrdinalIgnoreCase) ||
                    process.Name.Equals("HxCalendarAppImm", StringComparison.OrdinalIgnoreCase))
                {
                    if (focusedElement.GetOrDefault(x => x.CurrentAutomationId, null) == "ReadingPaneWordHost")
                    {
                        var condition = _uia.CreatePropertyCondition(UIA_PropertyIds.UIA_ClassNamePropertyId, "_WwG");
                        var body = focusedElement.FindFirstBuildCache(TreeScope.TreeScope_Descendants, condition, _fullCacheRequest);
                        if (body != null)
                        {
                            return body;
                        }
                    }
                }

                if (!focusedElement.GetCachedPropertyValueOrDefault<bool>(UIA_PropertyIds.UIA_HasKeyboardFocusPropertyId))
                {
                    return _uia.GetFocusedElementBuildCache(_fullCacheRequest);
                }

                return focusedElement.BuildUpdatedCache(_fullCacheRequest);
            }
            // The COM wrapper is released only for process names in IntegrationOptions' release
            // set; errors from ReleaseComObject are ignored.
            void ReleaseFocusedElement(IUIAutomationElement element)
            {
                if (IntegrationOptions.Default.ShouldReleaseFocusedElement(process?.Name))
                {
                    try
                    {
                        Marshal.ReleaseComObject(element);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the process from a window handle. ignoreProcess is set when the process is
        /// unresolved or ignored, while ignoreFocusChange returns before LastForegroundProcess and
        /// LastForegroundApp are touched. An unresolved process sets both to null; for example,
        /// moving from app A to "explorer" leaves LastForegroundApp as A.
        /// </summary>
        private ProcessInfo UpdateForegroundProcess(HWND foregroundWindow, out bool ignoreProcess, out bool ignoreFocusChange)
        {
            // NOTE: on multi-process apps (e.g., Chrome) this can pick up other processes that also have windows with the same
            // foreground window. However, the processes are other chrome.exe processes.
            ignoreProcess = false;
            ignoreFocusChange = false;

            if (!ProcessHelper.TryGetAppProcess(foregroundWindow, out var process) || IntegrationOptions.Default.IsIgnored(process))
            {
                ignoreProcess = true;
            }

            if (process != null && IntegrationOptions.Default.ShouldIgnoreFocusChange(process))
            {
                ignoreFocusChange = true;
                return process;
            }

            // Treat Windows Explorer as "stateless" - the last foreground app is still used.
            LastForegroundProcess = process;

            if (process?.Name != "explorer")
            {
                LastForegroundApp = process;
            }

            return process;
        }

        /// <summary>
        /// Same as the window overload, except that id 0 and this process's own id are also
        /// ignored. Because the condition short-circuits on those ids, no lookup is done and
        /// process stays null.
        /// </summary>
        private ProcessInfo UpdateForegroundProcess(int processId, out bool ignoreProcess, out bool ignoreFocusChange)
        {
            // NOTE: on multi-process apps (e.g., Chrome) this can pick up other processes that also have windows with the same
            // foreground window. However, the processes are other chrome.exe processes.
            ProcessInfo process = null;
            ignoreFocusChange = false;
            ignoreProcess = processId == 0 || processId == OwnProcessId || !ProcessHelper.TryGetAppProcess(processId, ref process) || IntegrationOptions.Default.IsIgnored(process);

            if (process != null && IntegrationOptions.Default.ShouldIgnoreFocusChange(process))
            {
                ignoreFocusChange = true;
                return process;
            }

            // Treat Windows Explorer as "stateless" - the last foreground app is still used.
            LastForegroundProcess = process;

            if (process?.Name != "explorer")
            {
                LastForegroundApp = process;
            }

            return process;
        }

        /// <summary>
        /// Returns early for the handle already held. Windows of this process become null, and a
        /// process that cannot be resolved sets the retry flag and also yields null. The event
        /// fires only when the stored reference changes, so null to null raises nothing.
        /// </summary>
        private void UpdateForegroundWindow(HWND hwnd)
        {
            if (ForegroundWindow?.Hwnd == hwnd)
            {
                return;
            }

            WindowInfo window = null;
            if (ProcessHelper.TryGetAppProcess(hwnd, out var process))
            {
                if (IntegrationOptions.Default.ShouldIgnoreFocusChange(process))
                {
                    return;
                }

                if (process.Id != OwnProcessId)
                {
                    window = new WindowInfo(hwnd, process);
                }
            }
            else
            {
                _updateForegroundWindowOnFocusChange = true;
            }

            if (ForegroundWindow != window)
            {
                ForegroundWindow = window;
                ForegroundWindowChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool ShouldIgnoreElement(AutomationElementInfo element)
        {
            var frameworkId = element.FrameworkId;

            return frameworkId is "Chrome" or "Gecko";
        }

        /// <summary>
        /// True only for one process name, matched ignoring case, together with a window class that
        /// has the given ordinal prefix.
        /// </summary>
        private bool ShouldProbeForIA2(ProcessInfo process, string className)
        {
            return process.Name.Equals("msteams", StringComparison.OrdinalIgnoreCase) &&
                   className.StartsWith("Chrome_WidgetWin_", StringComparison.Ordinal);
        }

        /// <summary>
        /// The three window classes whose focus events are read through AccessibleText.
        /// </summary>
        private bool WindowSupportsIA2(string className)
        {
            if (className is "Chrome_RenderWidgetHostHWND" or
                "MozillaWindowClass" or
                "SALFRAME" /* LibreOffice writer */)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on the caller's thread: the WinEvent callback thread, the automation thread via
        /// CheckFocus, or a BeginInvoke from the UIA path.
        /// </summary>
        private void RaiseFocusChanged(object focusedElement, ProcessInfo process)
        {
            FocusChanged?.Invoke(this, new FocusChangedEventArgs(focusedElement, process));
        }

        /// <summary>
        /// Reports the current focus without waiting for an event: first through the foreground
        /// window's IAccessible chain, then through UIA, whose raise is queued and so comes after.
        /// </summary>
        internal void CheckFocus()
        {
            if (!ShouldTrackFocusChange)
            {
                return;
            }

            AutomationThread.Current.VerifyAccess();

            CheckIA2Focus();
            CheckUIAFocus();
        }

        private void CheckIA2Focus()
        {
            // Raises FocusChanged only when the innermost focused accessible exposes accessible
            // text; in every other case it stays silent instead of raising a null element.
            var foregroundWindow = PInvoke.GetForegroundWindow();
            if (!foregroundWindow.IsNull)
            {
                var process = UpdateForegroundProcess(foregroundWindow, out var ignoreProcess, out var ignoreFocusChange);

                if (!ignoreProcess && !ignoreFocusChange)
                {
                    var focus = GetAccFocus(foregroundWindow);
                    if (focus != null)
                    {
                        var accText = AccessibleText.FromIAccessible(focus.InnerObject);
                        if (accText != null)
                        {
                            RaiseFocusChanged(accText, process);
                        }
                    }
                }
            }
        }

        private void CheckUIAFocus()
        {
            // Uses the same minimal cache as the event handler, so OnUIAFocusChanged sees
            // identically prepared elements.
            var focusedElement = _uia.GetFocusedElementBuildCache(_minimalCacheRequest);
            if (focusedElement != null)
            {
                OnUIAFocusChanged(focusedElement);
            }
        }

        /// <summary>
        /// Follows the Focus chain from the window's focused child until Focus is null or points
        /// back to itself. For example, window to A to B, where B has no focus, returns B; a chain
        /// that has not settled after 64 steps returns null.
        /// </summary>
        private static Accessible GetAccFocus(HWND hwnd)
        {
            if (!hwnd.IsNull)
            {
                var accessible = Accessible.FromWindow(hwnd)?.Focus;
                if (accessible != null)
                {
                    for (var i = 0; i < 64; i++)
                    {
                        var focus = accessible.Focus;
                        if (focus == null || focus == accessible)
                        {
                            return accessible;
                        }
                        accessible = focus;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// FocusedElement is an AutomationElementInfo, an AccessibleText object or null, and handlers
    /// can set Handled because the class derives from HandledEventArgs.
    /// </summary>
    public class FocusChangedEventArgs : HandledEventArgs
    {
        public FocusChangedEventArgs(object focusedElement, ProcessInfo process)
        {
            FocusedElement = focusedElement;
            Process = process;
        }

        public object FocusedElement { get; }

        public ProcessInfo Process { get; }
    }

    /// <summary>
    /// FocusTracker compares instances by reference, so each new foreground window yields a
    /// distinct object.
    /// </summary>
    public class WindowInfo
    {
        public WindowInfo(IntPtr hwnd, ProcessInfo process)
        {
            Hwnd = hwnd;
            Process = process;
        }

        public IntPtr Hwnd { get; }

        public ProcessInfo Process { get; }
    }
}
