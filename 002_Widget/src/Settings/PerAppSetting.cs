/*
 * Per-app settings record that identifies an app by AppUserModelId or executable name and holds
 * its display name, block end and widget placement.
 */
using System;
using AutomationCommon;
using Newtonsoft.Json;
using ZallaFen.Widget;

namespace ZallaFen.Settings
{
	public record PerAppSetting
	{
		[JsonConstructor]
		public PerAppSetting() {}

		public PerAppSetting(ProcessInfo process)
		{
			if (process == null) { throw new ArgumentNullException(nameof(process)); }

			// Only one identifier is set: the AppUserModelId when the process has one, otherwise
			// the file name.
			if (process.HasAppUserModelId)
			{
				AppUserModelId = process.AppUserModelId;
			}
			else
			{
				ExecutableName = process.FileName;
			}

			AppName = process.DisplayName;
		}

		internal PerAppSetting(string executableName, string appName)
		{
			ExecutableName = executableName;
			AppName = appName;
		}

		public string ExecutableName { get; init; }
		public string AppUserModelId { get; init; }
		public string AppName { get; init; }
		public DateTimeOffset? BlockUntil { get; set; }
		public RelativeWidgetPlacement? WidgetPlacement { get; set; }

		/// <summary>
		/// Record equality against a copy that carries only the identity fields, so this is true
		/// only when BlockUntil and WidgetPlacement are both null.
		/// </summary>
		internal bool HasDefaultValues =>
			Equals(new PerAppSetting
			{
				ExecutableName = ExecutableName,
				AppUserModelId = AppUserModelId,
				AppName = AppName
			});
	}
}
