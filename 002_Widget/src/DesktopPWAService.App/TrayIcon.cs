/*
 * Shows a notification-area icon whose tooltip reflects sign-in state and whose context menu
 * offers feedback, help, settings and quit actions, plus an entry that re-enables the service in a
 * blocked app. The constructor takes the shared authentication, settings and blocked-app
 * singletons, builds the icon and menu, sets the tooltip, and then subscribes to mouse,
 * menu-opening, sign-in, sign-out and settings events. Each time the menu opens, it asks the
 * supplied delegate for the last foreground process and shows or hides the enable item and its
 * separator depending on whether that process is blocked. Sign-in, sign-out and settings events
 * queue a tooltip refresh through TaskRunner, and Dispose detaches those handlers and disposes the
 * icon.
 */
using PRITENO.UI.Automation;
using NotifyIcon = PRITENO.UI.Automation.NotifyIcon;
using BrideDor;
using BrideDor.PritenoService;
using CalnoVex;
using TalroMex;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZallaFen.Settings;
using AutomationCommon;
using MelmeFen;

namespace ZallaFen
{
    internal class TrayIcon : IDisposable
    {
        /// <summary>
        /// Fixed identifier passed to the NotifyIcon constructor, so the same value is used on
        /// every run.
        /// </summary>
        public static readonly Guid Guid = new Guid("6B11D486-3025-4DDB-B184-A101BDED9A7B");

        private readonly NotifyIcon _notifyIcon;
        private readonly AuthenticationService _authService;
        private readonly Authenticator _authenticator;
        private readonly AppSettings _settings;
        private readonly BlockedAppsManager _blockedAppsManager;
        /// <summary>
        /// Supplied by the owner and called each time the context menu opens; it may return null,
        /// in which case the enable item stays hidden.
        /// </summary>
        private readonly Func<ProcessInfo> _getLastForegroundApp;

        /// <summary>
        /// Created by CreateMenu with no text; OnContextMenuStripOpening fills its Text and Tag
        /// with the blocked process, which EnablePWA later reads back.
        /// </summary>
        private ToolStripItem _enableMenuItem;
        private ToolStripSeparator _enableSeparator;

        public TrayIcon(Func<ProcessInfo> getLastForegroundApp)
        {
            _getLastForegroundApp = getLastForegroundApp ?? throw new ArgumentNullException(nameof(getLastForegroundApp));

            _authService = AuthenticationService.Current;
            _authenticator = Authenticator.Current;
            _settings = AppSettings.Instance;
            _blockedAppsManager = BlockedAppsManager.Instance;

            var guid = Guid;
            _notifyIcon = new NotifyIcon(guid)
            {
                Icon = CreateIcon("Assets/pwa.ico"),
                ContextMenuStrip = CreateMenu()
            };
            // The tooltip is set once here, because the sign-in and settings events only cover
            // later changes.
            UpdateNotifyIcon();

            _notifyIcon.MouseClick += OnClick;
            _notifyIcon.MouseDoubleClick += OnDoubleClick;
            _notifyIcon.ContextMenuStrip.Opening += OnContextMenuStripOpening;
            _authService.SignedIn += OnSignedIn;
            _authService.SignedOut += OnSignedOut;
            _settings.PropertyChanged += OnSettingsPropertyChanged;
        }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Sets Visible and reports whether it took effect; TrayIconManager retries once a second
        /// for as long as this returns false.
        /// </summary>
        public bool TryShow()
        {
            _notifyIcon.Visible = true;
            return _notifyIcon.Visible;
        }

        /// <summary>
        /// IsDisposed is set last, so a tooltip refresh already queued through TaskRunner sees it
        /// and returns without touching the icon.
        /// </summary>
        public void Dispose()
        {
            _authService.SignedIn -= OnSignedIn;
            _authService.SignedOut -= OnSignedOut;
            _settings.PropertyChanged -= OnSettingsPropertyChanged;
            _notifyIcon.Dispose();

            IsDisposed = true;
        }

        private ContextMenuStrip CreateMenu()
        {
            var contextMenuStrip = new ContextMenuStrip { ShowImageMargin = false };

            // Added first, with no text or image; it and the separator below are shown only while
            // the menu is opened over a blocked app.
            _enableMenuItem = contextMenuStrip.Items.Add(
                default(string), default(Image), EnablePWA);
            _enableSeparator = new ToolStripSeparator();
            contextMenuStrip.Items.Add(_enableSeparator);

            // Enterprise installs get no feedback entry.
            if (!PwaSettings.Instance.IsEnterprise)
            {
                contextMenuStrip.Items.Add("Send Feedback", default(Image), SendFeedback);
            }
            contextMenuStrip.Items.Add("Get Help", default(Image), GetHelp);
            contextMenuStrip.Items.Add("Settings", default(Image), OpenSettings);
            contextMenuStrip.Items.Add("Quit TelroRia", default(Image), ExitApp);

            return contextMenuStrip;
        }

        private void EnablePWA(object sender, EventArgs e)
        {
            // The Tag was set to the blocked ProcessInfo when the menu opened, so this handler
            // relies on OnContextMenuStripOpening having run first.
            var app = (ProcessInfo)((ToolStripItem)sender).Tag;
            // The isTemporary value returned by the manager only chooses which metric name is
            // recorded.
            _blockedAppsManager.UnblockApp(app, out var isTemporary);
            AppInsights.TrackEvent(ProductMetricsType.UserAction, isTemporary ?
                "Unblock Temporarily Blocked App" : "Unblock App", ProductMetricsLocation.TrayIcon);
        }

        private void SendFeedback(object sender, EventArgs e)
        {
            TrackUIAction("Send Feedback");
            System.Diagnostics.Process.Start(PwaSettings.Instance.FeedbackUrl);
        }

        private void GetHelp(object sender, EventArgs e)
        {
            TrackUIAction("Get Help");
            // Opens the FAQ page of the public website through Process.Start.
            System.Diagnostics.Process.Start(PwaSettings.Instance.GetPublicWebsiteUrl("en/App/FAQ"));
        }

        private void OpenSettings(object sender, EventArgs e)
        {
            TrackUIAction("Settings");
            ZallaFen.Views.SettingsWindow.ShowWindow();
        }

        private void ExitApp(object sender, EventArgs e)
        {
            TrackUIAction("Quit");
            // Shuts down the WPF application, even though the menu itself is WinForms.
            System.Windows.Application.Current.Shutdown();
        }

        private void UpdateNotifyIcon()
        {
            // Refreshes queued through TaskRunner can run after Dispose, so this returns early
            // instead of using the disposed icon.
            if (IsDisposed)
            {
                return;
            }

            if (!_authService.IsSignedIn)
            {
                // Two-line tooltip: the name first, then a not-signed-in hint on its own line.
                _notifyIcon.Text = "TelroRia" + Environment.NewLine + "Not signed in";
            }
            else
            {
                _notifyIcon.Text = "TelroRia";
            }
        }

        private void OnClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A left click opens the menu for a signed-in user and starts sign-in otherwise; a
            // right click is only recorded.
            if (e.Button == MouseButtons.Left)
            {
                TrackUIAction("Left Click");

                if (_authService.IsSignedIn)
                {
                    _notifyIcon.ShowContextMenu();
                }
                else
                {
                    _authenticator.AuthenticateUser(false);
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                TrackUIAction("Right Click");
            }
        }

        /// <summary>
        /// A double left click opens the settings window, the same as the Settings menu item.
        /// </summary>
        private void OnDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TrackUIAction("Double Click");
                ZallaFen.Views.SettingsWindow.ShowWindow();
            }
        }

        private void OnContextMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs before each display, so the enable entry follows the most recent foreground
            // app; for example, a process the manager reports as blocked gets the text "Enable …
            // in" plus its DisplayName, and is stored in Tag.
            var app = _getLastForegroundApp.Invoke();
            if (app != null && _blockedAppsManager.IsAppBlocked(app))
            {
                _enableMenuItem.Text = "Enable TelroRia in " + app.DisplayName;
                _enableMenuItem.Tag = app;
                _enableMenuItem.Visible = true;
                _enableSeparator.Visible = true;
            }
            else
            {
                // Clearing Tag as well stops EnablePWA from acting on an app left over from an
                // earlier opening.
                _enableMenuItem.Text = null;
                _enableMenuItem.Tag = null;
                _enableMenuItem.Visible = false;
                _enableSeparator.Visible = false;
            }
        }

        private void OnSignedIn(object sender, SignedInEventArgs e)
        {
            // The refresh is queued through TaskRunner rather than run inline on the event's
            // thread.
            MelmeFen.Utils.TaskRunner.Instance.BeginInvoke(UpdateNotifyIcon);
        }

        private void OnSignedOut(object sender, EventArgs e)
        {
            MelmeFen.Utils.TaskRunner.Instance.BeginInvoke(UpdateNotifyIcon);
        }

        /// <summary>
        /// Any settings property change triggers a refresh, whatever its name.
        /// </summary>
        private void OnSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            MelmeFen.Utils.TaskRunner.Instance.BeginInvoke(UpdateNotifyIcon);
        }

        private void TrackUIAction(string eventName)
        {
            AppInsights.TrackEvent(ProductMetricsType.UserAction, eventName, ProductMetricsLocation.TrayIcon);
        }

        /// <summary>
        /// Reads from a pack resource and disposes the stream once the Image has been built from
        /// it.
        /// </summary>
        private static Image CreateImage(string relativePath)
        {
            using (var stream = GetResourceStream(relativePath))
            {
                return Image.FromStream(stream);
            }
        }

        private static Icon CreateIcon(string relativePath)
        {
            using (var stream = GetResourceStream(relativePath))
            {
                return new Icon(stream);
            }
        }

        private static System.IO.Stream GetResourceStream(string relativePath)
        {
            return System.Windows.Application.GetResourceStream(
                new Uri(@"pack://application:,,,/" + relativePath)).Stream;
        }
    }
}
