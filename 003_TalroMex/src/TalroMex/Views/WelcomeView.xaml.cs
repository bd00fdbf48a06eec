/*
 * Shows the website's login or sign-up page in a WebView2 dialog and detects a finished sign-in by
 * reading cookies. The constructor starts InitializeWebViewAsync. That method waits for the
 * WebView's Loaded event, attaches the navigation handlers, initializes the core and deletes all
 * cookies. ShowDialog(url) queues the first Source assignment behind that initialization and sizes
 * the window. While the user browses, listed URLs are sent to the system browser, plain requests
 * to the login page are rewritten to carry the full query, and the layout is resized per page.
 * After each source change or completed navigation, the code checks for the userdetails cookie;
 * finding it signs the user in and closes the dialog with DialogResult true.
 */
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using BrideDor;
using BrideDor.ExtensionMethods;
using BrideDor.PritenoService;
using CalnoVex;
using MelmeFen;
using MelmeFen.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace TalroMex.Views
{
    public partial class WelcomeView
    {
        /// <summary>
        /// Sizes in WPF device-independent units; ResizeWindow picks the login, sign-up or welcome
        /// size from the current URL.
        /// </summary>
        private const int WelcomePageWidth = 1000;
        private const int WelcomePageHeight = 650;
        private const int LoginPageWidth = 550;
        private const int LoginPageHeight = 725;
        private const int SignUpPageHeight = 585;

        /// <summary>
        /// LoginUrl may carry a query string; LoginUrlWithoutQuery is used to recognise the login
        /// page whatever query it has.
        /// </summary>
        private readonly string LoginUrl;
        private readonly string LoginUrlWithoutQuery;
        private readonly string SignUpUrl = PwaSettings.Instance.GetWebsiteUrl("en/applogin/register?platform=win-office");
        /// <summary>
        /// Matched by exact, case-sensitive string equality in NavigationStarting, so a URL with an
        /// extra query or different casing is not intercepted.
        /// </summary>
        private readonly List<string> _specialUrls = new List<string> 
        {
            PwaSettings.Instance.GetWebsiteUrl("en/Account/ForgottenPassword"),
            PwaSettings.Instance.GetPublicWebsiteUrl("en/Home/TermsOfService"),
            PwaSettings.Instance.GetPublicWebsiteUrl("en/Home/Privacy"),
            PwaSettings.Instance.GetPublicWebsiteUrl("control-telroria-everywhere")
        };
        /// <summary>
        /// Posted by the script that HandleCancelButton injects, and compared against in
        /// WebMessageReceived.
        /// </summary>
        private const string CancelVerifyEmailMessage = "CancelVerifyEmailProcess";

        /// <summary>
        /// Completed by OnWebViewLoaded; InitializeWebViewAsync waits on it before touching the
        /// WebView.
        /// </summary>
        private readonly TaskCompletionSource<object> _webViewLoaded = new TaskCompletionSource<object>();
        /// <summary>
        /// Kept so that SetWebViewInitialSource can wait for cookie deletion to finish before
        /// setting the first Source.
        /// </summary>
        private readonly Task _webViewInitialization;

        /// <summary>
        /// Once set, it stays true for the window's lifetime, and OnSizeChanged stops re-centering.
        /// </summary>
        private bool _movedByUser;
        /// <summary>
        /// Raised while OnSizeChanged moves the window itself, so that move is not counted as a
        /// user move.
        /// </summary>
        private bool _ignoreLocationChange;

        public WelcomeView(string loginUrl = null)
        {
            InitializeComponent();
            LoginUrl = loginUrl ?? BuildLoginUrl();
            // For example, "…/en/applogin/login?platform=win-office" becomes
            // "…/en/applogin/login"; a URL without '?' is kept whole.
            LoginUrlWithoutQuery = LoginUrl.Split('?')[0];
            WindowStartupLocation = PwaConfig.IsOffice
                ? WindowStartupLocation.CenterOwner
                : WindowStartupLocation.CenterScreen;
            // Started here, but it can finish only after the WebView raises Loaded, which happens
            // once the dialog is shown.
            _webViewInitialization = InitializeWebViewAsync();
        }

        private bool IsEnterprise => PwaSettings.Instance.IsEnterprise;

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // Set LocationChanged handler after this event to ignore the first LocationChanged event triggered by window positioning
            // The window will be shifted upwards if the start position is CenterScreen and the window height is bigger than the screen height 
            // See https://learn.microsoft.com/en-us/dotnet/desktop/wpf/windows/windows-positioning-overview?view=netframeworkdesktop-4.8
            this.LocationChanged += OnLocationChanged;

            Activate();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!_movedByUser)
            {
                // The first layout pass has a default PreviousSize and is skipped. Growing from
                // 650 to 725 gives Top += (650 - 725) / 2 = -37.5, which keeps the window centred
                // vertically.
                if (e.PreviousSize != default && e.HeightChanged)
                {
                    _ignoreLocationChange = true;
                    try
                    {
                        Top += (e.PreviousSize.Height - e.NewSize.Height) / 2;
                    }
                    finally
                    {
                        _ignoreLocationChange = false;
                    }
                }
            }
        }

        private void OnLocationChanged(object sender, System.EventArgs e)
        {
            if (_ignoreLocationChange)
            {
                return;
            }

            _movedByUser = true;
        }

        private void OnWebViewLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed after the first call; TrySetResult also tolerates a repeated
            // completion.
            WebView.Loaded -= OnWebViewLoaded;
            _webViewLoaded.TrySetResult(null);
        }

        private async Task InitializeWebViewAsync()
        {
            await _webViewLoaded.Task.WithUIContext();

            // The handlers are attached before EnsureInitializedAsync so that
            // CoreWebView2InitializationCompleted cannot fire before it is handled.
            WebView.NavigationStarting += NavigationStarting;
            WebView.SourceChanged += SourceChanged;
            WebView.NavigationCompleted += NavigationCompleted;
            WebView.WebMessageReceived += WebMessageReceived;
            WebView.CoreWebView2InitializationCompleted += CoreWebView2InitializationCompleted;
            await WebView.EnsureInitializedAsync().WithUIContext();

            // Clearing cookies before any Source is set stops a cookie left over from a previous
            // session from completing authentication at once.
            WebView.CoreWebView2.CookieManager.DeleteAllCookies();
        }

        private void CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // DOMContentLoaded and NewWindowRequested live on CoreWebView2, so they can be
            // attached only after a successful initialization; a failure without an exception is
            // not logged.
            if (e.IsSuccess)
            {
                WebView.CoreWebView2.DOMContentLoaded += DOMContentLoaded;
                WebView.CoreWebView2.NewWindowRequested += NewWindowRequested;
            }
            else if (e.InitializationException != null)
            {
                GlobalExceptionHandler.LogError(e.InitializationException);
            }
        }

        private async void SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
            // SourceChanged and NavigationCompleted can both reach this check for the same page;
            // the DialogResult check inside prevents a second sign-in.
            await TryCompleteAuthenticationAsync();
        }

        private void WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            if (e.TryGetWebMessageAsString() == CancelVerifyEmailMessage)
            {
                // Setting DialogResult closes the modal dialog, so ShowLoginPage or ShowSignUpPage
                // returns false.
                DialogResult = false;
            }
        }

        private void NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            var url = e.Uri;

            if (_specialUrls.Contains(url))
            {
                e.Cancel = true;
                // The WebView navigation is cancelled and the URL is opened outside it through
                // Process.Start.
                Process.Start(url);
            }
            else if (url.EqualsIgnoreCase(LoginUrlWithoutQuery) && !e.RequestHeaders.Contains("Content-Type") && !IsEnterprise)
            {
                // This redirect is necessary to pass the ReturnUrl query parameter to support the add-in
                // Only handle GET requests to the log in page
                e.Cancel = true;
                WebView.Source = new Uri(LoginUrl);
            }
        }

        private void DOMContentLoaded(object sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
            // DOMContentLoaded and NavigationCompleted both reveal the WebView; whichever runs
            // first does so, and the Visibility check makes later calls no-ops.
            OnInitialNavigationCompleted();
            // Without setWidth, only the height follows page changes; the width set in ShowDialog
            // stays.
            ResizeWindow(WebView.Source.ToString());
        }

        private async void NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            OnInitialNavigationCompleted();

            // Check this after DOM content loaded because the login cookies may not be available yet when the Source changes
            if (await TryCompleteAuthenticationAsync().WithUIContext())
            {
                return;
            }

            var url = WebView.Source.ToString();
            // Reached only when no sign-in was detected.
            HandleCancelButton(url);
        }

        private void NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Only absolute http and https URLs go to the system browser; Handled is set in every
            // case, so the WebView never opens its own popup.
            if (Uri.TryCreate(e.Uri, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
            e.Handled = true;
        }

        private void OnInitialNavigationCompleted()
        {
            if (WebView.Visibility != Visibility.Visible)
            {
                BusyIndicator.IsBusy = false;
                WebView.Visibility = Visibility.Visible;
            }
        }

        private async Task<bool> TryCompleteAuthenticationAsync()
        {
            // The DialogResult check comes after this await, because the other handler may have
            // completed authentication while the cookies were being read.
            var cookies = await WebView.CoreWebView2.CookieManager.GetCookiesAsync(LoginUrl).WithUIContext();

            if (DialogResult == true)
            {
                // Already completed
                return true;
            }

            var userDetailsJson = GetCookieValue(cookies, "userdetails");
            if (!string.IsNullOrEmpty(userDetailsJson))
            {
                var userDetails = JsonConvert.DeserializeObject<TelroRia.SDK.Model.AppUserDetails>(userDetailsJson);
                var sessionIdText = GetCookieValue(cookies, "sessionId");
                var sessionName = GetCookieValue(cookies, "sessionName");

                // A missing or unparsable sessionId cookie leaves sessionId at 0, and sign-in
                // still proceeds.
                long.TryParse(sessionIdText, out long sessionId);
                AuthenticationService.Current.SignIn(sessionId, sessionName, userDetails);

                // Closes the modal dialog, so the Show method returns true.
                DialogResult = true;
                return true;
            }

            return false;
        }

        public bool? ShowLoginPage()
        {
            return ShowDialog(LoginUrl);
        }

        public bool? ShowSignUpPage()
        {
            return ShowDialog(SignUpUrl);
        }

        private string GetCookieValue(List<CoreWebView2Cookie> cookies, string cookieName)
        {
            // Returns the first cookie with that exact name, or null when there is none.
            return cookies.Find(c => c.Name == cookieName)?.Value;
        }

        private string BuildLoginUrl()
        {
            var settings = PwaSettings.Instance;
            // The collection returned for an empty string URL-encodes values in ToString. Without
            // a licence code, the query is "platform=win-office"; with code ABC, it is
            // "licenceCode=ABC&platform=win-office".
            var queryParams = HttpUtility.ParseQueryString(string.Empty);

            if (!string.IsNullOrEmpty(settings.LicenceCode))
            {
                queryParams["licenceCode"] = settings.LicenceCode;
            }

            queryParams["platform"] = "win-office";

            var queryString = queryParams.ToString();

            return PwaSettings.Instance.GetWebsiteUrl($"en/applogin/login?{queryString}");
        }

        private bool? ShowDialog(string url)
        {
            // Not awaited: ShowDialog below runs a modal message loop, which lets the WebView
            // load, so the queued Source assignment happens once initialization ends.
            SetWebViewInitialSource(new Uri(url));
            // The only call that sets the width, so the window width is fixed when the dialog
            // opens.
            ResizeWindow(url, true);
            return ShowDialog();
        }

        private async Task SetWebViewInitialSource(Uri source)
        {
            await _webViewInitialization.WithUIContext();

            WebView.Source = source;
        }

        private void ResizeWindow(string url, bool setWidth = false)
        {
            // The login page is matched by prefix, so any query qualifies; the sign-up page must
            // equal SignUpUrl, ignoring case. Both put the WebView in the middle column only,
            // while any other page spans all three columns from column 0.
            if (url.StartsWith(LoginUrlWithoutQuery, StringComparison.OrdinalIgnoreCase))
            {
                WebView.SetValue(Grid.ColumnProperty, 1);
                WebView.SetValue(Grid.ColumnSpanProperty, 1);
                if (setWidth)
                {
                    LayoutRoot.Width = LoginPageWidth;
                }
                LayoutRoot.Height = LoginPageHeight;
            }            
            else if (url.EqualsIgnoreCase(SignUpUrl))
            {
                WebView.SetValue(Grid.ColumnProperty, 1);
                WebView.SetValue(Grid.ColumnSpanProperty, 1);
                if (setWidth)
                {
                    LayoutRoot.Width = LoginPageWidth;
                }
                LayoutRoot.Height = SignUpPageHeight;
            }
            else
            {
                WebView.SetValue(Grid.ColumnProperty, 0);
                WebView.SetValue(Grid.ColumnSpanProperty, 3);
                if (setWidth)
                {
                    LayoutRoot.Width = WelcomePageWidth;
                }
                LayoutRoot.Height = WelcomePageHeight;
            }
        }

        private void HandleCancelButton(string url)
        {
            if (url.ContainsIgnoreCase("VerifyEmail"))
            {
                // On pages whose URL contains "VerifyEmail", a click on the element with id
                // verify-button posts the message that WebMessageReceived turns into DialogResult
                // false.
                WebView.ExecuteScriptAsync("document.getElementById('verify-button').addEventListener('click', function(e){window.chrome.webview.postMessage('CancelVerifyEmailProcess');});");
            }
        }
    }
}
