/*
 * Keeps one shared list of per-application settings, saved to PerAppSettings.json in the app data
 * folder, and matches entries to a running process by app user model id or, failing that, by
 * executable file name. Lookups and edits go through PerAppSettingsHelper, which creates an entry
 * when none matches and removes it again if the edit leaves only default values. Each save first
 * clears block times that have passed and drops all-default entries. SettingsUpgrader moves the
 * old blocked-app list out of AppSettings into these settings, then clears and saves that list.
 */
using AutomationCommon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BrideDor;
using CalnoVex;
using MelmeFen;

namespace ZallaFen.Settings
{
	public class PerAppSettings : SettingsBase, IPerAppSettings
	{
		public static PerAppSettings Instance { get; } = new PerAppSettings();

		private readonly List<PerAppSetting> _settings = new List<PerAppSetting>();

		private PerAppSettings() : base(false)
		{
		}

		/// <summary>
		/// Exposes the live list itself, not a copy.
		/// </summary>
		protected override object Root => _settings;

		public PerAppSetting? Get(ProcessInfo process) => PerAppSettingsHelper.Get(_settings, process);

		public IReadOnlyList<PerAppSetting> GetAll() => _settings;

		public void Update(ProcessInfo process, Action<PerAppSetting> update)
		{
			PerAppSettingsHelper.Update(_settings, process, update);
			Save();
		}

		[LogAndIgnoreException]
		public override void Save()
		{
			CleanSettings();
			base.Save();
		}

		[LogAndIgnoreException]
		protected override void Load()
		{
			base.Load();
		}

		protected override string GetSettingsPath()
		{
			return Path.Combine(PwaConfig.AppDataFolderPath, "PerAppSettings.json");
		}

		internal void ImportBlockedApps(IEnumerable<BlockedApp> blockedApps)
		{
			foreach (var blocked in blockedApps)
			{
				var setting = GetByExecutableName(blocked.ExecutableName);
				if (setting == null)
				{
					setting = new PerAppSetting(blocked.ExecutableName, blocked.Name);
					_settings.Add(setting);
				}

				// A missing block time in the old entry becomes DateTimeOffset.MaxValue, so the
				// block never expires. An existing entry's time is overwritten.
				setting.BlockUntil = blocked.BlockUntil ?? DateTimeOffset.MaxValue;
			}

			Save();
		}

		private PerAppSetting? GetByExecutableName(string executableName)
		{
			// Scans from the end, so the most recently added match wins. Entries without an
			// executable name are skipped.
			for (var i = _settings.Count - 1; i >= 0; i--)
			{
				var s = _settings[i];
				if (string.IsNullOrEmpty(s.ExecutableName)) continue;
				if (s.ExecutableName.Equals(executableName, StringComparison.OrdinalIgnoreCase)) return s;
			}

			return null;
		}

		#region Implementation

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private void CleanSettings()
		{
			// Loops backward so that RemoveAt does not shift unvisited items and skip them.
			var now = DateTimeOffset.Now;
			// Clean some backdated timestamps and any items with all default values (new() == default) to keep file small.
			for (var i = _settings.Count - 1; i >= 0; i--)
			{
				var s = _settings[i];
				// Clearing an expired block time can make the entry all-default, so it is then
				// removed in this same pass.
				if (s.BlockUntil < now)
				{
					s.BlockUntil = null;
				}

				if (s.HasDefaultValues)
				{
					_settings.RemoveAt(i);
				}
			}
		}

		#endregion
	}

	public static class PerAppSettingsHelper
	{
		public static PerAppSetting? Get(List<PerAppSetting> settings, ProcessInfo process)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}

			// For each entry, a non-empty app user model id alone decides the match, and the
			// executable name is compared only when that id is empty. Scanning backward returns
			// the latest added match.
			for (var i = settings.Count - 1; i >= 0; i--)
			{
				var setting = settings[i];
				if (!string.IsNullOrEmpty(setting.AppUserModelId))
				{
					if (setting.AppUserModelId.Equals(process.AppUserModelId, StringComparison.OrdinalIgnoreCase)) return setting;
				}
				else if (!string.IsNullOrEmpty(setting.ExecutableName))
				{
					if (setting.ExecutableName.Equals(process.FileName, StringComparison.OrdinalIgnoreCase)) return setting;
				}
			}

			return null;
		}

		public static void Update(List<PerAppSetting> settings, ProcessInfo process, Action<PerAppSetting> update)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}
			if (update == null)
			{
				throw new ArgumentNullException(nameof(update));
			}

			var setting = Get(settings, process);
			if (setting == null)
			{
				setting = new PerAppSetting(process);
				settings.Add(setting);
			}

			// The callback edits the stored instance, so its changes land in the list directly.
			// PerAppSettings.Update saves afterwards.
			update(setting);

			// Remove setting if there are only default values
			if (setting.HasDefaultValues)
			{
				settings.Remove(setting);
			}
		}
	}

	/// <summary>
	/// Handles <see cref="AppSettings"/> upgrades.
	/// </summary>
	internal class SettingsUpgrader
	{
		private readonly AppSettings _settings;
		private readonly PerAppSettings _perAppSettings;

		public SettingsUpgrader(AppSettings settings, PerAppSettings perAppSettings)
		{
			_settings = settings ?? throw new ArgumentNullException(nameof(settings));
			_perAppSettings = perAppSettings ?? throw new ArgumentNullException(nameof(perAppSettings));
		}

		/// <summary>
		/// Migrates old settings to their current form.
		/// </summary>
		public void Upgrade()
		{
			// A null list skips the upgrade, the same as an empty one.
			if (_settings.BlockedApps?.Count > 0)
			{
				// Blocked apps were migrated to per-app settings
				foreach (var blockedApp in _settings.BlockedApps)
				{
					// Make sure it is filename only.
					try
					{
						// Reduces a full path to its file name. If GetFileName throws, the name is
						// kept as it was.
						var fileName = Path.GetFileName(blockedApp.ExecutableName);
						if (fileName != blockedApp.ExecutableName)
						{
							blockedApp.ExecutableName = fileName;
						}
					}
					catch
					{
					}
				}

				var apps = RemoveDuplicates(_settings.BlockedApps);
				_perAppSettings.ImportBlockedApps(apps);
				// Clearing and saving the old list after the import means later upgrades find
				// nothing to migrate.
				_settings.BlockedApps = null;
				_settings.Save();
			}
		}

		private List<BlockedApp> RemoveDuplicates(IEnumerable<BlockedApp> apps)
		{
			var distinct = new Dictionary<string, BlockedApp>(StringComparer.OrdinalIgnoreCase);
			foreach (var blocked in apps)
			{
				// Names are compared ignoring case, and a later entry replaces an earlier one. For
				// example, "App.exe" then "app.exe" leaves only the second.
				distinct[blocked.ExecutableName] = blocked;
			}

			return new List<BlockedApp>(distinct.Values);
		}
	}
}
