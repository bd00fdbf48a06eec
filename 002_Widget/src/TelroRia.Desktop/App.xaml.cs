using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using AutomationCommon;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using Microsoft.ApplicationInsights.Extensibility;
using ZallaFen.Settings;
using ZallaFen.Update;
using ZallaFen.Widget;
using BrideDor;
using BrideDor.InApp;
using BrideDor.InlineAssistant;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.Utils;
using CalnoVex;
using TalroMex;
using MelmeFen;
using MelmeFen.Utils;
using EvleLio;
using Windows.Win32;
using Squirrel;

namespace ZallaFen
{
	public partial class App : Application
	{
		internal event EventHandler Restarting;
		
		public App()
		{
			BrideDor.Configuration.Configure();
			ConfigureTelemetry();
			GlobalErrorHandler.SetupGlobalExceptionHandlers();
			TaskRunner.Start(Dispatcher);
		}

		protected override async void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			new InstallEventsHandler().HandleEvents();

			new SettingsUpgrader(AppSettings.Instance, PerAppSettings.Instance)
				.Upgrade();


			_recoveryRestartManager = new RecoveryRestartManager();
			_recoveryRestartManager.Restarting += OnRestarting;

			_updater = new Updater(HasActiveEditor);
			_updater.AppRestarting += OnRestarting;

			_trayIconManager = new TrayIconManager(() => _attachedEditorManager?.FocusTracker?.LastForegroundApp);
			_trayIconManager.AddTrayIcon();

			AutomationThread.Current.Dispatcher.UnhandledException += OnAutomationThreadUnhandledException;

			try
			{
				_attachedEditorManager = await AutomationThread.Current
					.InvokeAsync(() => new AttachedEditorManager())
					.TimeoutAfter(TimeSpan.FromSeconds(30));
			}
			catch (TimeoutException)
			{
				OnInitializationTimeout();
				return;
			}
			
			AppSettings.Instance.ResetInitializationFailureCount();
			AutomationThread.Current.Hung += OnAutomationThreadHung;

			// get product user details and pass it to automation thread asap
			//
			Task.Run(() => AuthenticationService.Current.User.Details);

			InlineAssistantManager.Instance.Initialize(() => _attachedEditorManager.CachedActiveEditor);
			FeatureToggleManager.Instance.Start();
			
			WidgetManager.Current.Initialize(_attachedEditorManager);
			
			var shouldShowOnboarding = !AppSettings.Instance.HasShownOnboarding;
			if (shouldShowOnboarding)
			{
				AppSettings.Instance.HasShownOnboarding = true;
				AppSettings.Instance.Save();
			}

			Authenticator.Current.AuthenticateUser(shouldShowOnboarding);
			Messenger.Default.Register<LoginRequestedMessage>(this, OnLoginRequested);

			await Task.Run(() => _updater.UpdateAppAsync(alwaysRestart: true));
			StartSessionTracker.Start();
			_dailyPoster = DailyMetricsPoster.Start();
			
			// Makes sure the user mode session start
			// is recorded as soon as possible
			var _ = PowerManager.UserPresenceStatus;

			InAppManager.Current.Initialize("EverywhereWindows");
		}
		
        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
	        base.OnSessionEnding(e);

	        FocusModeManager.Current.IsFocusModeOn = false;
        }
		
        protected override void OnExit(ExitEventArgs e)
		{
			base.OnExit(e);
			
			FocusModeManager.Current.IsFocusModeOn = false;
			HandleShutdown();
		}

		internal void ShowTrayIcon()
		{
			_trayIconManager?.ShowTrayIcon();
		}

		private void ConfigureTelemetry()
		{
			if (PwaSettings.Instance.IsEnterprise)
				return;

			Task.Run(() => AppInsights.Initialize(PwaSettings.Instance.TelemetryAIKey,
							   PwaSettings.Instance.MetricsAIKey,
							   PwaConfig.AppDataFolderPath,
							   new PwaTelemetryInitializer(false)));
		}

		private void OnInitializationTimeout()
		{
			var recoveryAction = RecoveryAction.Restart;
			var exception = new InitializationTimeoutException(AutomationThread.Current.ManagedThreadId);
			EnrichException(exception);
			
			// If the initialization has failed
			// enough times in a row, assume the user's
			// system is having problems that we can't fix,
			// and just shut down
			AppSettings.Instance.IncrementInitializationFailureCount();
			if (AppSettings.Instance.InitializationFailureCount >= 3)
			{
				recoveryAction = RecoveryAction.Exit;
				AppSettings.Instance.ResetInitializationFailureCount();
			}

			Recover(recoveryAction, exception);
		}

		private void OnAutomationThreadUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			e.Handled = true;
			GlobalExceptionHandler.LogError(e.Exception, sender.ToString());
		}

		private void OnAutomationThreadHung(object sender, EventArgs e)
		{
			// Don't recover while the updater is busy.
			// Also, we just always want to disable this while debugging, as
			// we often want to debug where the automation thread waits.
			if (_updater.IsBusy || Debugger.IsAttached)
			{
				return;
			}

			// The automation thread is expected to stall while the
			// lock screen ("LockApp") is in the foreground, so the
			// hang is ignored then.
			var foregroundProcess = GetForegroundProcess();
			if (foregroundProcess is { Name: "LockApp" })
			{
				return;
			}

			var exception = new ThreadHungException(((AutomationThread) sender).ManagedThreadId, "Automation Thread is hung");
			EnrichException(exception, foregroundProcess);
			Recover(RecoveryAction.Restart, exception);
		}

		private void OnRestarting(object sender, EventArgs e)
		{
			HandleShutdown();

			Restarting?.Invoke(this, EventArgs.Empty);
		}

		private void HandleShutdown()
		{
			FlushTelemetry();
			_trayIconManager.DeleteTrayIcon();
		}

		private void FlushTelemetry()
		{
			AppInsights.Flush(true);
		}

		private bool HasActiveEditor()
		{
			try
			{
				return _attachedEditorManager?.CachedActiveEditor != null;
			}
			catch (Exception e)
			{
				GlobalExceptionHandler.LogError(e);
				return false;
			}
		}

		private void OnLoginRequested(LoginRequestedMessage m)
		{
			if (_handlingLoginRequest)
				return;

			_handlingLoginRequest = true;

			try
			{
				AuthenticationService.Current.SignOut();
				Authenticator.Current.AuthenticateUser(false);
			}
			finally
			{
				_handlingLoginRequest = false;
			}
		}

		private ProcessInfo GetForegroundProcess()
		{
			var foregroundProcess = _attachedEditorManager?.FocusTracker?.LastForegroundProcess;
			// Always prefer the last foreground process we noted because
			// the user may have set focus away from the app
			// since the hang started.
			if (foregroundProcess != null)
				return foregroundProcess;

			// However, the FocusTracker might not
			// be initialized if we suffer a hang early
			// in the app's lifetime, so directly check
			// the foreground window and process.
			var foregroundWindow = PInvoke.GetForegroundWindow();
			if (foregroundWindow == default || !ProcessHelper.TryGetAppProcess(foregroundWindow, out foregroundProcess))
				return null;

			return foregroundProcess;
		}

		private void EnrichException(Exception e, ProcessInfo foregroundProcess = null)
		{
			var editorInfo = _attachedEditorManager?.CachedActiveEditor?.EditorInfo;
			if (editorInfo != null) 
				ExceptionHelper.SetEditorName(e, editorInfo);
			
			foregroundProcess ??= GetForegroundProcess();
			if (foregroundProcess != null)
				ExceptionHelper.SetForegroundApp(e, foregroundProcess);
		}

		private void Recover(RecoveryAction recoveryAction, Exception exception)
		{
			if (exception != null)
				GlobalExceptionHandler.LogFatalError(exception, stackTrace: exception.StackTrace);

			_recoveryRestartManager.Recover(recoveryAction);
		}

		RecoveryRestartManager _recoveryRestartManager;
		AttachedEditorManager _attachedEditorManager;
		TrayIconManager _trayIconManager;
		Updater _updater;
		bool _handlingLoginRequest;
		IDisposable _dailyPoster;

		private static readonly ILog _Log = LogManager.GetLogger(typeof(App));
	}
}
