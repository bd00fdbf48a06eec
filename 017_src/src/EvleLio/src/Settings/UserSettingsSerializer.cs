/*
 * Converts UserSettings to and from XML with XmlSerializer and reads or writes the settings file.
 * Load returns defaults for malformed XML. LoadFile also returns defaults when reading the file
 * fails, and logs the error. SaveToFile creates the folder when needed and logs failures instead
 * of throwing them.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace EvleLio.Settings
{
    public static class UserSettingsSerializer
    {
        public static UserSettings LoadFile(string filename)
        {
            try
            {
                return Load(File.ReadAllText(filename));
            }
            catch (Exception ex)
            {
                CalnoVex.GlobalExceptionHandler.LogError(ex);
                // Only file-access errors reach this point, because Load already swallows parse
                // errors without logging them.
                return CreateDefaultSettings();
            }
        }

        private static UserSettings CreateDefaultSettings()
        {
            return new UserSettings();
        }

        public static UserSettings Load(string xml)
        {
            var serializer = new XmlSerializer(typeof(UserSettings));
            using (TextReader reader = new StringReader(xml))
            {
                try
                {
                    return (UserSettings)serializer.Deserialize(reader);
                }
                catch (Exception)
                {
                    // Malformed XML silently yields a fresh default instance.
                    return new UserSettings();
                }

            }
        }

        public static void SaveToFile(UserSettings dictionary, string filename)
        {
            try
            {
                var xmlString = SettingsToXml(dictionary);
                // Creates the settings folder on the first save, so that WriteAllText does not
                // fail.
                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
                }
                // Replaces any existing file.
                File.WriteAllText(filename, xmlString);
            }
            catch (Exception ex)
            {
                CalnoVex.GlobalExceptionHandler.LogError(ex);
            }
        }

        public static string SettingsToXml(UserSettings dictionary)
        {
            var serializer = new XmlSerializer(typeof(UserSettings));
            var text = new StringBuilder();
            using (TextWriter writer = new StringWriter(text))
            {
                serializer.Serialize(writer, dictionary);
            }
            return text.ToString();
        }
    }
}
