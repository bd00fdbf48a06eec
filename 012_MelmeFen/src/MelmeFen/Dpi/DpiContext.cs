/*
 * Computes per-screen DPI scale factors and caches them until display settings change; a shared
 * instance comes from Singleton(). When OsVersion.IsRedstoneOneOrNewer is true, a screen's DPI is
 * read while the thread runs in an awareness context captured once on a thread-pool thread.
 * Otherwise the primary monitor's effective DPI is used. The static helpers wrap the thread
 * awareness calls and return a zero context when unsupported or on exception. DpiContextBlock uses
 * them to switch the context and restore it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using MelmeFen.Utils;
using System.Threading.Tasks;
using System.Windows.Forms;
using Windows.Win32;
using Windows.Win32.UI.HiDpi;

namespace MelmeFen.Dpi
{
    public class DpiContext : IDisposable
    {
        private readonly Dictionary<Screen, float> _dpiScaleByScreen;

        /// <summary>
        /// Lazy with no factory calls the public constructor once, thread-safely, on first access.
        /// </summary>
        private static readonly Lazy<DpiContext> _singleton = new Lazy<DpiContext>();

        public DpiContext()
        {
            _dpiScaleByScreen = new Dictionary<Screen, float>();

            // Dispose must run to drop this static subscription; the direct call below only clears
            // the still-empty cache.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;

            SystemEvents_DisplaySettingsChanged(null, null);
        }

        public static DpiContext Singleton() => _singleton.Value;

        /// <summary>
        /// <c>DPI_AWARENESS_CONTEXT_INVALID</c> is returned on OS version older than Windows 10 1703
        /// </summary>
        public static readonly DPI_AWARENESS_CONTEXT DPI_AWARENESS_CONTEXT_INVALID = (DPI_AWARENESS_CONTEXT) IntPtr.Zero;
        public static readonly DPI_AWARENESS_CONTEXT DPI_AWARENESS_CONTEXT_UNAWARE = (DPI_AWARENESS_CONTEXT)new IntPtr(-1);
        public static readonly DPI_AWARENESS_CONTEXT DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = (DPI_AWARENESS_CONTEXT)new IntPtr(-2);
        public static readonly DPI_AWARENESS_CONTEXT DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE = (DPI_AWARENESS_CONTEXT)new IntPtr(-3);
        public static readonly DPI_AWARENESS_CONTEXT DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = (DPI_AWARENESS_CONTEXT)new IntPtr(-4);

        /// <summary>
        /// Captured on a thread-pool thread and kept for the process, so a context switched on the
        /// calling thread doesn't affect it. It is zero on older systems or on failure.
        /// </summary>
        private static readonly Lazy<DPI_AWARENESS_CONTEXT> _officeDpiAwarenessContext = new(() =>
        {
            return Task.Run(() => CrossOsGetThreadDpiAwarenessContext()).GetAwaiter().GetResult();
        });

        public static DPI_AWARENESS_CONTEXT OfficeDpiAwarenessContext => _officeDpiAwarenessContext.Value;

        /// <summary>
        /// A null screen uses the system scaling factor and is not cached. Otherwise, for example,
        /// a 144 DPI screen computes 1.5 once and reuses it until display settings change.
        /// </summary>
        public float GetDpiScaleForScreen(Screen? screen)
        {
            if (screen is null)
                return WindowsApi.GetScalingFactorF().X;

            if (!_dpiScaleByScreen.TryGetValue(screen, out var result))
            {
                result = GetDpiScaleForScreenUncached(screen);
                _dpiScaleByScreen[screen] = result;
            }

            return result;
        }

        private float GetDpiScaleForScreenUncached(Screen screen)
        {
            // The older path ignores the screen argument: a primary monitor at 120 DPI gives 1.25
            // for every screen.
            return OsVersion.IsRedstoneOneOrNewer
                ? RunInOfficeContext(() => (float) WindowsApi.GetDpi(screen) / 96)
                : (float) WindowsApi.GetDpiPrimary(MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI) / 96;
        }

        /// <summary>
        /// Returns the previous context so it can be restored later, or the zero handle when
        /// unsupported or on exception.
        /// </summary>
        internal static DPI_AWARENESS_CONTEXT CrossOsSetThreadDpiAwarenessContext(DPI_AWARENESS_CONTEXT dpiContext)
        {
            try
            {
                return OsVersion.IsRedstoneOneOrNewer
                    ? PInvoke.SetThreadDpiAwarenessContext(dpiContext)
                    : DPI_AWARENESS_CONTEXT_INVALID;
            }
            catch
            {
                return DPI_AWARENESS_CONTEXT_INVALID;
            }
        }

        internal static DPI_AWARENESS_CONTEXT CrossOsGetThreadDpiAwarenessContext()
        {
            try
            {
                return OsVersion.IsRedstoneOneOrNewer
                    ? PInvoke.GetThreadDpiAwarenessContext()
                    : default;
            }
            catch
            {
                return default;
            }
        }

        public void Dispose()
        {
            SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
        }

        private void SystemEvents_DisplaySettingsChanged(object? sender, EventArgs e)
        {
            _dpiScaleByScreen.Clear();
        }

        public float GetDpiScaleForControl(UserControl control)
        {
            var screen = Screen.FromControl(control);
            return GetDpiScaleForScreen(screen);
        }

        private static TResult RunInOfficeContext<TResult>(Func<TResult> function)
        {
            // Zero means no context was captured, so the function runs as-is; otherwise the block
            // restores the prior context even if the function throws.
            var dpiContext = GetOfficeDpiAwarenessContext();

            if (dpiContext != IntPtr.Zero)
            {
                using (new DpiContextBlock(dpiContext))
                {
                    return function();
                }
            }
            else
            {
                return function();
            }
        }

        private static DPI_AWARENESS_CONTEXT GetOfficeDpiAwarenessContext() => _officeDpiAwarenessContext.Value;
    }
}
