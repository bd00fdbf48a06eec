/*
 * Read-only view of a blocked app's per-app setting, exposing its name and block end and keeping
 * the setting for unblocking.
 */
using System;

namespace ZallaFen.Settings
{
	public class BlockedAppInfo
	{
		internal BlockedAppInfo(PerAppSetting setting)
		{
			Setting = setting ?? throw new ArgumentNullException(nameof(setting));
		}

		public string AppName => Setting.AppName;

		public DateTimeOffset? BlockUntil => Setting.BlockUntil;

		internal PerAppSetting Setting { get; }
	}
}
