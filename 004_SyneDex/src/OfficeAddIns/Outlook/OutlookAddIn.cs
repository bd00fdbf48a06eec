/*
 * Acts as the single Outlook add-in object: it owns a PwaService whose errors it shows as dialogs,
 * and, once Initialize has been given the task pane collection, a task pane manager. Initialize
 * may run only once; it starts a 500 ms timer that raises CheckSelectionChange on every tick and
 * registers for login-request messages. A login request flags the current session invalid and
 * authenticates again. Dispose stops the timer, unregisters from the messenger and disposes the
 * task pane manager.
 */
using System;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using BrideDor;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.Views.Controls;
using BrideDor.Views.Dialogs.SettingsControl;
using BrideDor.ViewModels.SettingsPriteno;
using Microsoft.Office.Tools;
using BrideDor.ApplicationShared;

using System.Diagnostics.CodeAnalysis;

using BrideDor.Resources;

using System.Runtime.CompilerServices;
using CalnoVex;
using TelroRia.SDK;
using TalroMex;
using MelmeFen.Utils;
using EvleLio.Settings;

namespace SyneDex {
	/// <summary>
	///  Outlook implementation of the Add-In object.
	/// </summary>
	class OutlookAddIn : IDisposable, ITaskPaneSettings {
		/// <summary>
		/// Singleton instance of the AddIn object.
		/// </summary>
		public static OutlookAddIn Current { get; } = new OutlookAddIn();

		public PwaService PwaService { get; }
		private TaskPaneManager _taskPaneManager;
		private Timer _selectionChangedTimer;

		private bool _initialized;
		private bool _tmrBusy;
		private bool _tmrIsExceptionLogged;
		bool _handlingLoginRequest;

		private OutlookAddIn() {
			PwaService = new PwaService();
			// Errors reported by the service go to ErrorReceived, which queues a dialog through
			// TaskRunner.
			PwaService.OnError = ErrorReceived;
		}

		#region Properties

		internal TaskPaneManager TaskPaneManager => _taskPaneManager;

		#endregion

		internal event EventHandler CheckSelectionChange;

		/// <summary>  
		/// Creates the task pane manager and subscribe to important events.  
		/// </summary>  
		/// <exception cref="ArgumentNullException">Thrown when the given arguments are null.</exception>  
		/// <exception cref="InvalidOperationException">Thrown when calling this method more than once.</exception>  
		public void Initialize(CustomTaskPaneCollection taskPanes) {
			if (taskPanes == null) throw new ArgumentNullException(nameof(taskPanes));
			// _initialized is set only at the end, so a second call throws but a call that failed
			// partway can be retried.
			if (_initialized) throw new InvalidOperationException();

			_taskPaneManager = new TaskPaneManager(taskPanes, this);

			// Selection changes are found by polling: subscribers are asked to check twice a
			// second.
			_selectionChangedTimer = new Timer { Interval = 500 };
			_selectionChangedTimer.Tick += SelectionChangedTimer_Tick;
			_selectionChangedTimer.Start();

			// subscribe for messages  
			Messenger.Default.Register<LoginRequestedMessage>(this, OnLoginRequested);

			_initialized = true;
		}

		[LogAndIgnoreException]
		public void Dispose() {
			_selectionChangedTimer?.Dispose();
			Messenger.Default.Unregister(this);
			_taskPaneManager?.Dispose();
		}

		#region Public Methods

		public bool AuthenticateUser() {
			var settings = PwaSettings.Instance;
			// A missing IsFirstLoad value counts as a first load.
			bool isFirstLoad = settings.IsFirstLoad ?? true;

			// A null result from the authenticator counts as not authenticated.
			bool isAuthenticated = Authenticator.Current.AuthenticateUser(false) ?? false;

			// clear if successfully logged in
			if (isAuthenticated && isFirstLoad) {
				settings.IsFirstLoad = false;
				settings.Save();
			}

			return isAuthenticated;
		}

		public void ShowSettingsDialog() {
			PwaWindow dialog = new WinSettings(new SettingsViewModel(PwaService));
			dialog.ShowDialog();
		}

		#endregion

		public int GetTaskPaneWidth(UserSettings userSettings)
			=> userSettings.TaskPaneOutlookWidth;

		public void SetTaskPaneWidth(UserSettings userSettings, int value)
			=> userSettings.TaskPaneOutlookWidth = value;

		public void NoTextCancelMsg() {
			var msg = AppStrings.DocumentEmptyMessage;
			string caption = AppStrings.EmptyDocument;

			var dialog = new ContentDialog { Title = caption, Content = msg, PrimaryButtonText = "OK" };
			dialog.ShowDialog();
		}

		private void SelectionChangedTimer_Tick(object sender, EventArgs e) {
			// Skips a tick while a previous tick's handlers are still running.
			if (_tmrBusy) return;
			_tmrBusy = true;

			try {
				CheckSelectionChange?.Invoke(this, EventArgs.Empty);
			} catch (Exception ex) {
				// Only the first exception is logged; later ones are swallowed for the rest of the
				// object's life.
				if (!_tmrIsExceptionLogged) {
					_tmrIsExceptionLogged = true;
					GlobalExceptionHandler.LogError(ex);
				}
			} finally {
				_tmrBusy = false;
			}
		}

		private void ErrorReceived(string message) {
			TaskRunner.Instance.BeginInvoke(() => {
				var dialog = new ContentDialog { Title = "Error", Content = message, PrimaryButtonText = "Dismiss" };
				dialog.ShowDialog();
			});
		}

		public void OnLoginRequested(LoginRequestedMessage m) {
			// Ignores a login request that arrives while another is still being handled.
			if (_handlingLoginRequest) return;
			_handlingLoginRequest = true;
			try {
				var session = AuthenticationService.Current.Session;
				// With no session there is nothing to invalidate, and authentication still runs.
				if (session != null)
					session.IsInvalid = true;
				AuthenticateUser();
			} finally {
				_handlingLoginRequest = false;
			}
		}
	}
}
