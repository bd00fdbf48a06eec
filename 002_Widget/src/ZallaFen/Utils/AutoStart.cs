using Microsoft.Win32;
using System.Reflection;

namespace ZallaFen.Utils
{
    internal static class AutoStart
    {
        private const string StartupKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        private const string StartupEntryName = "TelroRia";

        /// <summary>
        /// Gets or sets the startup behavior for the currently running app. When enabled, adds 
        /// this app's path to the startup registry. When disabled, it removes this app from the
        /// startup registry.
        /// </summary>
        public static bool IsEnabled
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StartupKey))
                {
                    return key != null && key.GetValue(StartupEntryName) != null;
                }
            }
            set
            {
                if (value) AddToStartup(); else RemoveFromStartup();
            }
        }

        /// <summary>
        /// If enabled, updates the entry with the correct location. This is useful because 
        /// versions may be in different directories.
        /// </summary>
        public static void Update()
        {
            if (IsEnabled)
            {
                AddToStartup();
            }
        }

        private static void AddToStartup()
        {
            string path = Assembly.GetEntryAssembly().Location;
            string args = "--background";
            // Quotes are for safety with any special path characters.
            AddToStartup(StartupEntryName, "\"" + path + "\" " + args);
        }

        private static void RemoveFromStartup()
        {
            RemoveFromStartup(StartupEntryName);
        }

        private static void AddToStartup(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(StartupKey, true)) // Need write access
            {
                if (key != null)
                {
                    // One value as <name>
                    key.SetValue(name, value);
                    key.Flush();
                }
            }
        }

        private static void RemoveFromStartup(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StartupKey, true)) // Need write access
            {
                if (key != null)
                {
                    // One value as <name>
                    key.DeleteValue(name, false);
                    key.Flush();
                }
            }
        }
    }
}
