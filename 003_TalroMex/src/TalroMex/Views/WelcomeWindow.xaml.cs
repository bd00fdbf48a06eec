/*
 * Hosts a WelcomeViewModel, shows its Status as visual states on LayoutRoot, and turns its
 * completion event into an AuthenticationResult. The model's events are wired before log-in may
 * start, so status changes from that start reach the window. Both handlers are queued on the
 * dispatcher and return once the window has closed, because closing disposes the model while an
 * attempt may still be finishing. After an error or cancellation, an error dialog lets the user
 * choose the alternative method, which closes the window.
 */
using Microsoft.Web.WebView2.Core;
using BrideDor.PritenoService;
using BrideDor.Views.Controls;
using CalnoVex;
using MelmeFen.Utils;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Windows.Win32.Foundation;

namespace TalroMex.Views
{
    public partial class WelcomeWindow
    {
        /// <summary>
        /// Set in OnClosed; queued dispatcher callbacks check it because the model can still raise
        /// events after Dispose cancels its attempt.
        /// </summary>
        private bool _closed;
        private readonly bool _skipFirstPage;

        public WelcomeWindow(bool alreadyAuthenticated, bool skipFirstPage = false)
        {
            InitializeComponent();

            VM = new ViewModels.WelcomeViewModel(alreadyAuthenticated);
            VM.PropertyChanged += VM_PropertyChanged;
            VM.AuthenticationCompleted += OnAuthenticationCompleted;
            DataContext = VM;

            _skipFirstPage = skipFirstPage;

            if(skipFirstPage)
            {
                // Starts before Loaded; OnLoaded applies the current Status again in case it
                // changed before the visual states were ready.
                VM.LogIn();
            }

            Loaded += OnLoaded;
        }

        /// <summary>
        /// Keeps its default unless sign-in succeeds or the user picks the alternative method.
        /// </summary>
        public AuthenticationResult AuthenticationResult { get; private set; }

        private ViewModels.WelcomeViewModel VM { get; }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            Activate();
        }

        protected override void OnClosed(EventArgs e)
        {
            _closed = true;
            base.OnClosed(e);
            // Disposing cancels any attempt in progress; its later completion event reaches
            // OnAuthenticationCompleted, which returns because _closed is already set.
            VM.Dispose();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateAuthenticationState();
        }

        private void VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matches the name that the Status setter raises through RaisePropertyChanged().
            if (e.PropertyName == "Status")
            {
                Dispatcher.BeginInvokeIfRequired(() =>
                {
                    if (_closed)
                    {
                        return;
                    }

                    // NotAuthenticating is skipped here because AuthenticateAsync sets it just
                    // before raising AuthenticationCompleted; OnAuthenticationCompleted updates
                    // the state after any error dialog.
                    if (VM.Status != ViewModels.AuthenticationStatus.NotAuthenticating)
                    {
                        UpdateAuthenticationState();
                    }

                    // Bring the welcome window front when in app authentication state
                    if (VM.Status == ViewModels.AuthenticationStatus.AuthenticatingInApp)
                    {
                        ActivateEx();
                    }
                });
            }
        }

        private void OnAuthenticationCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Dispatcher.BeginInvokeIfRequired(() =>
            {
                if (_closed)
                {
                    return;
                }

                ActivateEx();

                // Cancelled also covers a user cancel through CancelAuthenticationCommand, so
                // cancelling also shows the error dialog.
                if (e.Error != null || e.Cancelled)
                {
                    var errorDialog = new AuthenticationErrorDialog { Owner = this };
                    errorDialog.ShowDialog();

                    if (errorDialog.UseAlternativeMethod)
                    {
                        AuthenticationResult = AuthenticationResult.UseAlternativeMethod;
                        Close();
                    }
                }
                else if (VM.IsAuthenticated)
                {
                    AuthenticationResult = AuthenticationResult.Authenticated;
                }

                UpdateAuthenticationState();
            });
        }

        private void ActivateEx()
        {
            WindowsApi.ActivateWindow((HWND)Handle);
        }

        private void UpdateAuthenticationState()
        {
            // Each known status maps to the VisualState field of the same name; any other enum
            // value throws InvalidEnumArgumentException.
            var gotoVisualState = VM.Status switch
            {
                ViewModels.AuthenticationStatus.NotAuthenticating => NotAuthenticating,
                ViewModels.AuthenticationStatus.AuthenticatingInBrowser => AuthenticatingInBrowser,
                ViewModels.AuthenticationStatus.AuthenticatingInApp => AuthenticatingInApp,
                ViewModels.AuthenticationStatus.Authenticated => Authenticated,
                _ => throw new InvalidEnumArgumentException()
            };

            // Passing false for useTransitions switches states without playing transition
            // animations.
            VisualStateManager.GoToElementState(LayoutRoot, gotoVisualState.Name, false);
        }

        private void GotItButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
