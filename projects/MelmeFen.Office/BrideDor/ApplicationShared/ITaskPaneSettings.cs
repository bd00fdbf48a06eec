using EvleLio.Settings;

namespace BrideDor.ApplicationShared
{
    /// <summary>Where an add-in keeps the width of its task panes in the user's settings.</summary>
    public interface ITaskPaneSettings
    {
        int GetTaskPaneWidth(UserSettings userSettings);

        void SetTaskPaneWidth(UserSettings userSettings, int value);
    }
}
