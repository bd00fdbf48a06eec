/*
 * Loads and saves a settings object as JSON at a path supplied by the subclass, and raises
 * property-change notifications. The constructor loads immediately and, when asked, starts a file
 * watcher on that path; Save writes the whole Root object back in indented form. Dispose stops the
 * watcher and releases the debouncer.
 */
using System;
using System.ComponentModel;
using System.IO;

using Newtonsoft.Json;

using MelmeFen.Utils;

namespace BrideDor
{
    public abstract class SettingsBase : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Replace makes loaded lists and dictionaries replace existing ones instead of merging
        /// into them; IgnoreAndPopulate omits values equal to their [DefaultValue] on save and
        /// fills missing ones with that default on load.
        /// </summary>
        private static readonly JsonSerializerSettings _defaultSerializationSettings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate
        };

        private readonly Debouncer _fileChangeDebouncer;
        private FileSystemWatcher _fileWatcher;
        private bool _ignoreNextFileChange;
        
        protected abstract string GetSettingsPath();

        /// <summary>
        /// Subclass overrides of Load and GetSettingsPath run here, before any subclass constructor
        /// body.
        /// </summary>
        protected SettingsBase(bool reloadIfChanged) 
        {
            ReloadIfChanged = reloadIfChanged;

            Load();

            if (ReloadIfChanged)
            {
                _fileChangeDebouncer = new Debouncer();

                StartWatchingFile();
            }
        }

        protected virtual JsonSerializerSettings SerializationSettings => _defaultSerializationSettings;

        protected bool ReloadIfChanged { get; }

        protected virtual object Root => this;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public event EventHandler Reloading;
        public event EventHandler Reloaded;

        /// <summary>
        /// A missing file leaves current values untouched; keys absent from the JSON keep their
        /// in-memory values unless a [DefaultValue] fills them.
        /// </summary>
        protected virtual void Load()
        {
            var settingsPath = GetSettingsPath();

            if (File.Exists(settingsPath))
            {
                JsonConvert.PopulateObject(File.ReadAllText(settingsPath), Root, SerializationSettings);
            }
        }

        public virtual void Save()
        {
            var settingsPath = GetSettingsPath();

            var directoryName = Path.GetDirectoryName(settingsPath);
            Directory.CreateDirectory(directoryName);

            var json = JsonConvert.SerializeObject(Root, Formatting.Indented, SerializationSettings);

            // The flag is set before writing and cleared again if the write throws, and the
            // exception is rethrown to the caller.
            _ignoreNextFileChange = true;

            try
            {
                File.WriteAllText(settingsPath, json);
            }
            catch
            {
                _ignoreNextFileChange = false;

                throw;
            }
        }

        public void Dispose()
        {
            StopWatchingFile();
            _fileChangeDebouncer?.Dispose();
        }

        /// <summary>
        /// Watches only the settings file name for last-write changes; the directory is created
        /// first because the watcher needs it to exist. Any failure leaves the object working
        /// without a watcher.
        /// </summary>
        private void StartWatchingFile()
        {
            try
            {
                var settingsPath = GetSettingsPath();

                var directoryName = Path.GetDirectoryName(settingsPath);
                var fileName = Path.GetFileName(settingsPath);

                Directory.CreateDirectory(directoryName);

                _fileWatcher = new FileSystemWatcher(
                    directoryName,
                    fileName
                )
                {
                    NotifyFilter = NotifyFilters.LastWrite,
                    EnableRaisingEvents = true
                };

                _fileWatcher.Created += OnFileChanged;
                _fileWatcher.Changed += OnFileChanged;
            }
            catch { }
        }

        private void StopWatchingFile()
        {
            if (_fileWatcher != null)
            {
                _fileWatcher.Created -= OnFileChanged;
                _fileWatcher.Changed -= OnFileChanged;
                _fileWatcher.Dispose();
                _fileWatcher = null;
            }
        }

        /// <summary>
        /// Reloading and Reloaded bracket Load so listeners can react before and after the values
        /// change.
        /// </summary>
        private void Reload()
        {
            Reloading?.Invoke(this, EventArgs.Empty);

            Load();

            Reloaded?.Invoke(this, EventArgs.Empty);
        }

        private void OnFileChanged(object sender, FileSystemEventArgs e)
        {
            _fileChangeDebouncer.Debounce(500, _ => { });
        }
    }
}
