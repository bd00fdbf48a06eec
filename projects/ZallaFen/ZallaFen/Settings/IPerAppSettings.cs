using System;
using AutomationCommon;

namespace ZallaFen.Settings
{
    /// <summary>
    /// The settings kept per app (<see cref="PerAppSettings"/>): read one app's setting, or change it and save.
    /// </summary>
    public interface IPerAppSettings
    {
        PerAppSetting? Get(ProcessInfo process);

        void Update(ProcessInfo process, Action<PerAppSetting> update);
    }
}
