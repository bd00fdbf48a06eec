/*
 * Drives sign-up and log-in through a WebAuthenticator and exposes the progress as a Status
 * property with derived flags for binding. SignUp and LogIn both run AuthenticateAsync. It creates
 * a cancellation source that CancelAuthentication and Dispose use, moves Status from browser to
 * in-app to authenticated, then fetches user details and signs in through AuthenticationService.
 * After the guard passes, the finally block clears the cancellation source, drops Status back to
 * NotAuthenticating unless sign-in succeeded, and raises AuthenticationCompleted with the error or
 * cancelled flag. Dispose cancels any running attempt before calling Cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using BrideDor;
using BrideDor.PritenoService;
using CalnoVex;
using MelmeFen.Utils;
using TelroRia.SDK;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalroMex.ViewModels
{
    public class WelcomeViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Built once per instance, when the view model is constructed, from the current
        /// PwaSettings.
        /// </summary>
        public string ControlPwaPageUrl { get; } = PwaSettings.Instance.GetPublicWebsiteUrl("control-telroria-everywhere");

        private AuthenticationStatus _authenticationStatus;
        private bool _isDisposed;
        /// <summary>
        /// Set only while AuthenticateAsync is running and cleared in its finally block, so
        /// CancelAuthentication does nothing at any other time.
        /// </summary>
        private CancellationTokenSource _authCts;


        public WelcomeViewModel(bool alreadyAuthenticated)
        {
            SignUpCommand = new RelayCommand(SignUp);
            LogInCommand = new RelayCommand(LogIn);
            CancelAuthenticationCommand = new RelayCommand(CancelAuthentication);

            // Starting as Authenticated makes AuthenticateAsync return at its guard, so later
            // sign-up or log-in commands do nothing and raise no completion event.
            if (alreadyAuthenticated)
            {
                Status = AuthenticationStatus.Authenticated;
            }
        }

        public AuthenticationStatus Status
        {
            get => _authenticationStatus;
            private set
            {
                if (_authenticationStatus == value)
                {
                    return;
                }

                _authenticationStatus = value;
                // The derived flags are computed from Status, so they are notified along with it;
                // the final call raises "Status" through the caller name, which WelcomeWindow
                // listens for.
                RaisePropertyChanged(nameof(IsAuthenticating));
                RaisePropertyChanged(nameof(IsAuthenticated));
                RaisePropertyChanged();
            }
        }

        public bool IsAuthenticating => Status switch
        {
            AuthenticationStatus.AuthenticatingInBrowser or AuthenticationStatus.AuthenticatingInApp => true,
            _ => false
        };

        public bool IsAuthenticated => Status == AuthenticationStatus.Authenticated;

        public bool IsDisposed 
        {
            get => _isDisposed;
            private set
            {
                if (_isDisposed == value)
                {
                    return;
                }

                _isDisposed = value;
                RaisePropertyChanged(nameof(IsDisposed));
            }
        }

        public ICommand SignUpCommand { get; }

        public ICommand LogInCommand { get; }

        public ICommand CancelAuthenticationCommand { get; }

        public event AsyncCompletedEventHandler AuthenticationCompleted;

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            CancelAuthentication();
            Cleanup();
            IsDisposed = true;
        }

        /// <summary>
        /// This is async void, so the command does not await the result; the outcome is reported
        /// through AuthenticationCompleted.
        /// </summary>
        private async void SignUp()
        {
            await AuthenticateAsync(WebAuthenticatorMode.SignUp);
        }

        /// <summary>
        /// Internal rather than private so that WelcomeWindow can start log-in directly when it
        /// skips the first page.
        /// </summary>
        internal async void LogIn()
        {
            await AuthenticateAsync(WebAuthenticatorMode.LogIn);
        }

        private async Task AuthenticateAsync(WebAuthenticatorMode mode)
        {
            // Re-entry guard: a second click during an attempt, or after success, returns before
            // the try block, so no AuthenticationCompleted is raised for it.
            if (IsAuthenticating || IsAuthenticated)
            {
                return;
            }

            _authCts = new CancellationTokenSource();
            var ct = _authCts.Token;

            Status = AuthenticationStatus.AuthenticatingInBrowser;

            Exception error = null;
            var cancelled = false;
            try
            {
                using (var authenticator = new WebAuthenticator())
                {
                    // A report that arrives after cancellation is dropped, so a late SignedIn
                    // cannot move Status to AuthenticatingInApp after the user cancelled.
                    var progress = new Progress<WebAuthenticatorStatus>(status =>
                    {
                        if (ct.IsCancellationRequested)
                        {
                            return;
                        }

                        switch (status)
                        {
                            case WebAuthenticatorStatus.SignedIn:
                                Status = AuthenticationStatus.AuthenticatingInApp;
                                break;
                        }
                    });

                    WebAuthenticatorResult result;
                    try
                    {
                        result = await authenticator
                            .AuthenticateAsync(mode, progress, ct)
                            .WithUIContext();
                    }
                    catch (ObjectDisposedException)
                    {
                        // A disposed authenticator is treated as a cancellation; the return still
                        // runs the outer finally, so the completion event fires with cancelled set
                        // to true.
                        cancelled = true;
                        return;
                    }

                    var authApi = PwaApiFactory.AuthApi();
                    var sessionInfo = PwaApiFactory.CreateSessionInfo(result.SessionId, result.SessionName);
                    // WithCancellation lets a cancel stop the wait for user details; the
                    // cancellation surfaces as OperationCanceledException and is reported as
                    // cancelled.
                    var userDetails = await authApi
                        .GetUserDetailsAsync(sessionInfo)
                        .WithCancellation(ct)
                        .WithUIContext();

                    AuthenticationService.Current.SignIn(result.SessionId, result.SessionName, userDetails);
                    Status = AuthenticationStatus.Authenticated;
                }
            }
            catch (OperationCanceledException)
            {
                cancelled = true;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and passed to listeners as the error. For example, a
                // failure in GetUserDetailsAsync produces error set to that exception and
                // cancelled set to false.
                GlobalExceptionHandler.LogError(ex);

                error = ex;
            }
            finally
            {
                _authCts = null;

                // Only a run that reached Authenticated keeps that status; an error, a
                // cancellation or an early return all reset it.
                if (!IsAuthenticated)
                {
                    Status = AuthenticationStatus.NotAuthenticating;
                }

                // A user cancel produces AsyncCompletedEventArgs with a null error and cancelled
                // set to true; a successful run produces a null error and cancelled set to false.
                AuthenticationCompleted?.Invoke(this, new AsyncCompletedEventArgs(error, cancelled, null));
            }
        }

        [LogAndIgnoreException]
        private void CancelAuthentication()
        {
            // Only signals the token; the running AuthenticateAsync resets Status and raises the
            // completion event itself.
            _authCts?.Cancel();
        }
    }
}
