using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using AutomationCommon;
using GalaSoft.MvvmLight;
using log4net.Core;
using ZallaFen.Settings;
using BrideDor.InApp;
using CalnoVex;
using MelmeFen.Utils;

namespace ZallaFen.Widget;

public class WidgetManager : ObservableObject
{
    #region fields

    private AttachedEditorManager _editorManager;
    private FocusTracker _focusTracker;
    private bool _initialized;
    private bool _isWidgetEnabled;

    private readonly AsyncLock _lock = new AsyncLock();
    private readonly Dictionary<nint, AppWindow> _appWindows = new Dictionary<nint, AppWindow>();
    private readonly Dictionary<AppWindow, AppWindowOverlay> _appWindowOverlays = new Dictionary<AppWindow, AppWindowOverlay>();
    private readonly AppSettings _settings = AppSettings.Instance;
    private readonly BlockedAppsManager _blockedAppsManager = BlockedAppsManager.Instance;

    #endregion

    #region properties

    public static WidgetManager Current { get; } = new WidgetManager();

    #endregion

    #region constructor

    private WidgetManager()
    {
        // The instance lives for the whole process, so this subscription is never removed.
        InAppManager.Current.RequestShowMessage += OnRequestShowInAppMessage;
    }

    #endregion

    #region public methods

    public void Initialize(AttachedEditorManager editorManager)
    {
        if (_initialized)
            throw new InvalidOperationException("Already initialized");

        _editorManager = editorManager ?? throw new ArgumentNullException(nameof(editorManager));

        _focusTracker = _editorManager.FocusTracker;
        _focusTracker.ForegroundWindowChanged += OnForegroundWindowChanged;

        _initialized = true;

        UpdateEnabledStateAsync();
    }

    public async Task BlockAppAsync(ProcessInfo process, TimeSpan? duration)
    {
        // Blocking runs on the automation thread at Send priority, before the lock is taken.
        await ThreadSwitcher.SwitchTo(AutomationThread.Current, DispatcherPriority.Send);
        await _editorManager.BlockAsync(process, duration);
        
        using (await _lock.LockAsync())
        {
            // The snapshot is needed because Dispose raises Disposed, whose handler removes the
            // entry from _appWindows; enumerating the live dictionary while it changes would
            // throw.
            var appWindows = _appWindows.Values.Where(x => ProcessHelper.AreSame(x.WindowInfo.Process, process)).ToArray();
            foreach (var appWindow in appWindows)
                appWindow.Dispose();
            
            // Windows are disposed on the automation thread, but overlays are closed on the
            // foreground thread.
            await ThreadSwitcher.ResumeForeground();

            // Snapshot again, since Close raises Closed and that handler removes the overlay from
            // _appWindowOverlays.
            var appWindowOverlaysToClose = _appWindowOverlays.Values.Where(x => appWindows.Contains(x.AppWindow)).ToArray();

            foreach (var appWindowOverlay in appWindowOverlaysToClose)
                appWindowOverlay.Close();
        }
    }

    #endregion

    #region methods

    private async Task UpdateEnabledStateAsync()
    {
        using (await _lock.LockAsync())
        {
            await EnableWidgetAsync();
        }
    }

    private async Task EnableWidgetAsync()
    {
        if (_isWidgetEnabled)
            return;

        // The flag is set before the thread switch, so a second call returns at once.
        _isWidgetEnabled = true;
        
        // switch threads
        await ThreadSwitcher.SwitchTo(AutomationThread.Current, DispatcherPriority.Normal);
        await HandleForegroundWindowChangedAsync();
    }
    
    private async void OnForegroundWindowChanged(object sender, EventArgs e)
    {
        using (await _lock.LockAsync())
        {
            await HandleForegroundWindowChangedAsync();
        }
    }

    private async Task HandleForegroundWindowChangedAsync()
    {
        if (!_isWidgetEnabled)
            return;
        
        try
        {
            // Throws when not on the automation thread; that exception is caught below and logged
            // only as a warning.
            AutomationThread.Current.VerifyAccess();

            // Clear every flag first so at most one window is active; the in-app message handler
            // shows messages on the first active window it finds.
            foreach (var appWindow in _appWindows.Values)
            {
                appWindow.IsActive = false;
            }

            var windowInfo = _focusTracker.ForegroundWindow;
            if (windowInfo is not null)
            {
                var appWindow = GetOrCreateAppWindow(windowInfo);
                if (appWindow is not null)
                {
                    appWindow.IsActive = true;
                    await ThreadSwitcher.ResumeForeground();
                    // The window can be disposed while switching to the foreground thread; no
                    // overlay is created for it then.
                    if (!appWindow.IsDisposed)
                        GetOrCreateAppWindowOverlay(appWindow);
                }
            }
        }
        catch (Exception ex)
        {
            GlobalExceptionHandler.LogError(ex, context: null, level: Level.Warn);
        }
    }

    private AppWindow GetOrCreateAppWindow(WindowInfo windowInfo)
    {
        if (!_appWindows.TryGetValue(windowInfo.Hwnd, out var appWindow))
        {
            // Blocked or ignored windows are not cached, so they are checked again on every
            // foreground change.
            if (IsAppBlocked(windowInfo.Process) || IsWindowIgnored((Windows.Win32.Foundation.HWND)windowInfo.Hwnd))
                return null;
            
            appWindow = new AppWindow(windowInfo, _editorManager);
            appWindow.Disposed += AppWindow_Disposed;
            _appWindows.Add(windowInfo.Hwnd, appWindow);
        }

        return appWindow;
    }

    private AppWindowOverlay GetOrCreateAppWindowOverlay(AppWindow appWindow)
    {
        if (!_appWindowOverlays.TryGetValue(appWindow, out var appWindowOverlay))
        {
            appWindowOverlay = new AppWindowOverlay(appWindow);
            appWindowOverlay.Closed += AppWindowOverlay_Closed;
            _appWindowOverlays.Add(appWindow, appWindowOverlay);
        }

        return appWindowOverlay;
    }

    private void AppWindow_Disposed(object sender, EventArgs e)
    {
        var appWindow = (AppWindow)sender;
        _appWindows.Remove(appWindow.Hwnd);
    }

    private void AppWindowOverlay_Closed(object sender, EventArgs e)
    {
        var appWindowOverlay = (AppWindowOverlay)sender;
        _appWindowOverlays.Remove(appWindowOverlay.AppWindow);
    }

    private bool IsAppBlocked(ProcessInfo process)
    {
        return IntegrationOptions.Default.IsIgnored(process) || _blockedAppsManager.IsAppBlocked(process);
    }

    private bool IsWindowIgnored(Windows.Win32.Foundation.HWND hwnd)
    {
        return IntegrationOptions.Default.IsIgnored(hwnd);
    }

    /// <summary>
    /// When no window is active, the message is dropped.
    /// </summary>
    private async void OnRequestShowInAppMessage(object sender, RequestShowMessageEventArgs e)
    {
        using (await _lock.LockAsync())
        {
            var appWindow = _appWindows.Values.FirstOrDefault(x => x.IsActive);
            if (appWindow is not null)
            {
                GetOrCreateAppWindowOverlay(appWindow)?.ShowInAppMessageAsync(e.Message);
            }
        }
    }

    #endregion
}
