using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;

namespace AutomationCommon
{
    /// <summary>
    /// A snapshot of what identifies a process as an application: its id, image, display name and,
    /// for packaged apps, its Application User Model ID. Obtained through <see cref="ProcessHelper"/>.
    /// </summary>
    /// <remarks>
    /// For a window of a host process (a UWP app's ApplicationFrameHost, a WebView2 process) <see cref="ProcessHelper"/>
    /// returns the app's process; the process that was actually found is then <see cref="OriginalProcess"/>.
    /// </remarks>
    public class ProcessInfo
    {
        internal ProcessInfo(int id, string name, string fullImageName, string appUserModelId, ProcessInfo originalProcess = null)
        {
            Id = id;
            FullImageName = fullImageName ?? string.Empty;
            Name = !string.IsNullOrEmpty(name) ? name : Path.GetFileNameWithoutExtension(FullImageName);
            FileName = FullImageName.Length > 0 ? Path.GetFileName(FullImageName) : Name + ".exe";
            AppUserModelId = string.IsNullOrEmpty(appUserModelId) ? null : appUserModelId;
            _originalProcess = originalProcess;
        }

        /// <summary>
        /// Gets the process identifier.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Gets the process name: the image file name without its extension (as <see cref="Process.ProcessName"/>), e.g. "WINWORD".
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the image file name, e.g. "WINWORD.EXE".
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Gets the full path of the process image, or an empty string when the process could not be opened.
        /// </summary>
        public string FullImageName { get; }

        /// <summary>
        /// Gets the name to show for the application: the file description of its image (e.g. "Microsoft Word"),
        /// else its product name, else <see cref="Name"/>.
        /// </summary>
        public string DisplayName => _displayName ??= GetDisplayName(FullImageName, Name);

        /// <summary>
        /// Gets the Application User Model ID of a packaged app, or null.
        /// </summary>
        public string AppUserModelId { get; }

        /// <summary>
        /// Gets a value indicating whether the process is a packaged app with an Application User Model ID.
        /// </summary>
        public bool HasAppUserModelId => AppUserModelId != null;

        /// <summary>
        /// Gets the process that was found for the window or process id that this app process was looked up with
        /// (e.g. the WebView2 or ApplicationFrameHost process); this instance itself when it was not mapped.
        /// </summary>
        public ProcessInfo OriginalProcess => _originalProcess ?? this;

        public override string ToString() =>
            HasAppUserModelId ? $"{Name} ({Id}, {AppUserModelId})" : $"{Name} ({Id})";

        internal ProcessInfo WithOriginalProcess(ProcessInfo originalProcess) =>
            new ProcessInfo(Id, Name, FullImageName, AppUserModelId, originalProcess)
            {
                _displayName = _displayName
            };

        private static string GetDisplayName(string fullImageName, string name)
        {
            if (fullImageName.Length == 0)
            {
                return name;
            }

            return _DisplayNames.GetOrAdd(fullImageName, path =>
            {
                try
                {
                    var versionInfo = FileVersionInfo.GetVersionInfo(path);
                    var displayName = versionInfo.FileDescription?.Trim();
                    if (string.IsNullOrEmpty(displayName))
                    {
                        displayName = versionInfo.ProductName?.Trim();
                    }

                    return string.IsNullOrEmpty(displayName) ? name : displayName;
                }
                catch (Exception)
                {
                    return name;
                }
            });
        }

        // Display names by image path; reading the version resource is too slow to repeat on every focus change.
        private static readonly ConcurrentDictionary<string, string> _DisplayNames = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private readonly ProcessInfo _originalProcess;
        private string _displayName;
    }
}
