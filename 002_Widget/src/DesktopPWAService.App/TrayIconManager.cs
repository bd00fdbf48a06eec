/*
 * Keeps at most one TrayIcon. AddTrayIcon creates one only if none exists and then keeps trying to
 * show it, while DeleteTrayIcon disposes it and clears the field so that a later add builds a
 * fresh icon.
 */
using AutomationCommon;
using TalroMex;
using EvleLio;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace ZallaFen
{
    internal class TrayIconManager
    {
        private readonly Func<ProcessInfo> _getLastForegroundApp;
        private TrayIcon _trayIcon;

        public TrayIconManager(Func<ProcessInfo> getLastForegroundApp)
        {
            _getLastForegroundApp = getLastForegroundApp ?? throw new ArgumentNullException(nameof(getLastForegroundApp));
        }

        public async Task AddTrayIcon()
        {
            if (_trayIcon == null)
            {
                _trayIcon = new TrayIcon(_getLastForegroundApp);
                await ShowTrayIcon();
            }
        }

        public async Task ShowTrayIcon()
        {
            // Retries every second until TryShow succeeds; the null check ends the loop once
            // DeleteTrayIcon has cleared the field.
            while (_trayIcon != null && !_trayIcon.TryShow())
            {
                await Task.Delay(1000);
            }
        }

        public void DeleteTrayIcon()
        {
            if (_trayIcon != null)
            {
                _trayIcon.Dispose();
                _trayIcon = null;
            }
        }
    }
}
