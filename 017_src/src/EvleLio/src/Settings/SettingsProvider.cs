/*
 * Loads and saves the user settings as "grammar.settings" in the application data folder. When the
 * file is absent, default UserSettings are used; the serializer handles read and write errors.
 */
using System.IO;

namespace EvleLio.Settings
{
    public class SettingsProvider
    {
        public static UserSettings LoadSettings()
        {
            var fileName = GetSettingsFilename();
            UserSettings settings;
            if (File.Exists(fileName))
            {
                // A file that cannot be read or parsed also comes back as defaults, because
                // LoadFile and Load catch those errors.
                settings = UserSettingsSerializer.LoadFile(fileName);
            }
            else
            {
                settings = new UserSettings();
            }

            return settings;
        }

        public static void SaveSettings(UserSettings settings)
        {
            var fileName = GetSettingsFilename();
            UserSettingsSerializer.SaveToFile(settings, fileName);
        }

        private static string GetSettingsFilename()
        {
            return Path.Combine(MelmeFen.PritenoConfig.AppDataFolderPath, "grammar.settings");
        }
    }
}
