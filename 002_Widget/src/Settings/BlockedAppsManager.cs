/*
 * Singleton that records app blocks in the shared per-app settings, using BlockUntil as the block
 * end. A block is in effect only while BlockUntil is later than the current time; unblocking
 * clears it and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutomationCommon;

namespace ZallaFen.Settings
{
	public class BlockedAppsManager
	{
		private BlockedAppsManager()
		{
		}

		public void BlockApp(ProcessInfo process, TimeSpan? duration)
		{
			// No duration means an indefinite block, stored as DateTimeOffset.MaxValue.
			var blockUntil = duration.HasValue ? DateTimeOffset.Now + duration.Value : DateTimeOffset.MaxValue;

			_settings.Update(process, setting =>
			{
				setting.BlockUntil = blockUntil;
			});
		}

		public void UnblockApp(ProcessInfo process, out bool wasTemporarilyBlocked)
		{
			UnblockAppImpl(_settings.Get(process), out wasTemporarilyBlocked);
		}

		public void UnblockApp(BlockedAppInfo blockedApp, out bool wasTemporarilyBlocked)
		{
			UnblockAppImpl(blockedApp.Setting, out wasTemporarilyBlocked);
		}

		public bool IsAppBlocked(ProcessInfo process)
		{
			var setting = _settings.Get(process);
			// A missing setting or a null BlockUntil makes the lifted comparison false, so the app
			// counts as not blocked.
			return setting?.BlockUntil > DateTimeOffset.Now;
		}

		public IReadOnlyList<BlockedAppInfo> GetAllBlockedApps()
		{
			var now = DateTimeOffset.Now;

			return _settings
				.GetAll()
				.Where(x => x.BlockUntil > now)
				.Select(x => new BlockedAppInfo(x))
				.ToArray();
		}

		private void UnblockAppImpl(PerAppSetting setting, out bool wasTemporarilyBlocked)
		{
			wasTemporarilyBlocked = false;

			if (setting?.BlockUntil != null)
			{
				// True only for a finite block end, including one that has already expired;
				// nothing is saved when there was no block to clear.
				wasTemporarilyBlocked = setting.BlockUntil != DateTimeOffset.MaxValue;

				setting.BlockUntil = null;
				_settings.Save();
			}
		}

		public static BlockedAppsManager Instance { get; } = new BlockedAppsManager();

		private readonly PerAppSettings _settings = PerAppSettings.Instance;
	}
}
