/*
 * Checks for app updates on a timer, applies them through the Squirrel UpdateManager, then
 * restarts the app. When auto-update is allowed, the timer fires every five hours and starts
 * UpdateAppAsync without awaiting it. After an update is applied, the app restarts at once if
 * asked to or if no editor is active. Otherwise it waits for the user to become absent or lock the
 * session, then restarts.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.Win32;
using BrideDor;
using CalnoVex;
using EvleLio;
using Squirrel;

namespace ZallaFen.Update
{
	public class Updater
	{
		public Updater(Func<bool> hasActiveEditor)
		{
			_hasActiveEditor = hasActiveEditor ?? throw new ArgumentNullException(nameof(hasActiveEditor));
			_settings = AppSettings.Instance;

			if (SupportsAutoUpdate)
			{
				_timer = new Timer(TimeSpan.FromHours(5).TotalMilliseconds);
				_timer.Elapsed += OnTimerElapsed;
				_timer.Start();
			}
		}

		public bool SupportsAutoUpdate { get { return PritenoSettings.Instance.AllowAutoUpdate; } }

		public bool IsBusy { get; private set; }

		public event EventHandler AppRestarting;

		public async Task UpdateAppAsync(bool alwaysRestart)
		{
			// Skipped in development builds, when auto-update is off, or while a run is in
			// progress; the finally block clears IsBusy so a failed run does not block later ones.
			if (CommonUtils.IsDevelopment || !SupportsAutoUpdate || IsBusy)
			{
				return;
			}

			IsBusy = true;

			try
			{
				var updateInfo = await UpdateAppImpl();
				// Null means nothing was applied or the check failed.
				if (updateInfo != null)
				{
					AppInsights.TrackEvent($@"Updated to {updateInfo.Version}");

					if (alwaysRestart || !_hasActiveEditor())
					{
						await RestartAppAsync();
					}
					else
					{
						ScheduleRestart();
					}
				}
			}
			catch (Exception e)
			{
				await GlobalExceptionHandler.LogError(e);
			}
			finally
			{
				IsBusy = false;
			}
		}

		private async Task<ReleaseEntry> UpdateAppImpl()
		{
			try
			{
				// Returns the applied release, or null when name resolution fails (no connection)
				// or any other error occurs, which is logged.
				using (var updateManager = new UpdateManager(_settings.UpdateUrl))
				{
					return await updateManager.UpdateApp();
				}
			}
			catch (WebException e) when (e.Status ==  WebExceptionStatus.NameResolutionFailure)
			{
				// Expected if there's no internet connection
				return null;
			}
			catch (Exception e)
			{
				await GlobalExceptionHandler.LogError(e);
				return null;
			}
		}

		private async Task RestartAppAsync()
		{
			try
			{
				// Subscribers run before the process restarts; if one throws, the error is logged
				// and the restart still happens.
				AppRestarting?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception e)
			{
				await GlobalExceptionHandler.LogError(e);
			}

			UpdateManager.RestartApp();
		}

		private void ScheduleRestart()
		{
			// Stops the handlers being subscribed twice when later timer runs also apply updates.
			if (_restartScheduled)
			{
				return;
			}

			PowerManager.UserPresenceStatusChanged += OnUserPresenceStatusChanged;
			SystemEvents.SessionSwitch += OnSessionSwitch;

			_restartScheduled = true;
		}

		private void OnTimerElapsed(object sender, ElapsedEventArgs e)
		{
			#pragma warning disable 4014 // Because this call is not awaited, execution of the current method continues before the call is completed
			UpdateAppAsync(false);
			#pragma warning restore 4014
		}

		private void OnUserPresenceStatusChanged(object sender, EventArgs e)
		{
			if (PowerManager.UserPresenceStatus == UserPresenceStatus.Absent)
			{
				#pragma warning disable 4014 // Because this call is not awaited, execution of the current method continues before the call is completed
				RestartAppAsync();
				#pragma warning restore 4014
			}
		}

		private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
		{
			if (e.Reason == SessionSwitchReason.SessionLock)
			{
				#pragma warning disable 4014 // Because this call is not awaited, execution of the current method continues before the call is completed
				RestartAppAsync();
				#pragma warning restore 4014
			}
		}

		private readonly AppSettings _settings;
		private readonly Timer _timer;
		private readonly Func<bool> _hasActiveEditor;
		private bool _restartScheduled;
	}
}
