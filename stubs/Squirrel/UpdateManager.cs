// Stand-in for Squirrel.Windows' UpdateManager (the package is not served here): the install root that the hooks use, and a
// small UpdateApp: it reads RELEASES at the update URL (a folder or an http(s) address), and if it names a full package newer
// than the running version, it downloads it and unpacks its lib\net45 folder into <root>\app-<version>\.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace Squirrel
{
    public class UpdateManager : IDisposable
    {
        private readonly string _urlOrPath;

        public UpdateManager(string urlOrPath)
        {
            _urlOrPath = urlOrPath;
            // An installed app runs from <root>\app-<version>\, so the root is the folder above the running program's.
            var exeFolder = Path.GetDirectoryName(ExePath);
            RootAppDirectory = Path.GetDirectoryName(exeFolder);
        }

        public string RootAppDirectory { get; }

        private static string ExePath => (Assembly.GetEntryAssembly() ?? typeof(UpdateManager).Assembly).Location;

        private static string UpdateExe => Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(ExePath)), "Update.exe");

        /// <summary>Installs the newest full release at the update URL; null if there is none newer (or no RELEASES to read).</summary>
        public async Task<ReleaseEntry> UpdateApp()
        {
            if (string.IsNullOrEmpty(_urlOrPath))
            {
                return null;
            }

            var releases = await ReadTextAsync("RELEASES");
            var newest = (releases ?? string.Empty).Split('\n').Select(ReleaseEntry.ParseReleaseEntry)
                .Where(e => e != null && !e.IsDelta && e.Version != null).OrderByDescending(e => e.Version).FirstOrDefault();
            var current = (Assembly.GetEntryAssembly() ?? typeof(UpdateManager).Assembly).GetName().Version;
            if (newest == null || newest.Version <= current)
            {
                return null;
            }

            var packages = Directory.CreateDirectory(Path.Combine(RootAppDirectory, "packages")).FullName;
            var package = Path.Combine(packages, newest.Filename);
            await CopyAsync(newest.Filename, package);
            var appFolder = Path.Combine(RootAppDirectory, "app-" + newest.Version);
            using (var zip = ZipFile.OpenRead(package))
            {
                foreach (var entry in zip.Entries.Where(e => e.FullName.StartsWith("lib/net45/") && e.Name.Length > 0))
                {
                    var target = Path.Combine(appFolder, entry.FullName.Substring("lib/net45/".Length));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }

            return newest;
        }

        /// <summary>Starts the newest installed version (through the root's Update.exe, as Squirrel does) and ends this one.</summary>
        public static void RestartApp(string exeToStart = null, string arguments = null)
        {
            var exe = exeToStart ?? Path.GetFileName(ExePath);
            var args = arguments == null ? string.Empty : $" -a \"{arguments}\"";
            Process.Start(UpdateExe, $"--processStartAndWait \"{exe}\"{args}");
            System.Threading.Thread.Sleep(500);
            Environment.Exit(0);
        }

        public void CreateShortcutForThisExe() => RunUpdateExe("--createShortcut");

        public void RemoveShortcutForThisExe() => RunUpdateExe("--removeShortcut");

        public void Dispose()
        {
        }

        private static void RunUpdateExe(string command)
        {
            if (File.Exists(UpdateExe))
            {
                Process.Start(UpdateExe, $"{command}=\"{Path.GetFileName(ExePath)}\"")?.WaitForExit();
            }
        }

        private async Task<string> ReadTextAsync(string name)
        {
            try
            {
                if (Uri.TryCreate(_urlOrPath, UriKind.Absolute, out var uri) && !uri.IsFile)
                {
                    using (var client = new WebClient())
                    {
                        return await client.DownloadStringTaskAsync(new Uri(uri.AbsoluteUri.TrimEnd('/') + "/" + name));
                    }
                }

                var path = Path.Combine(_urlOrPath, name);
                return File.Exists(path) ? File.ReadAllText(path) : null;
            }
            catch (WebException e) when (e.Response is HttpWebResponse r && r.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
        }

        private async Task CopyAsync(string name, string target)
        {
            if (Uri.TryCreate(_urlOrPath, UriKind.Absolute, out var uri) && !uri.IsFile)
            {
                using (var client = new WebClient())
                {
                    await client.DownloadFileTaskAsync(new Uri(uri.AbsoluteUri.TrimEnd('/') + "/" + name), target);
                }
            }
            else
            {
                File.Copy(Path.Combine(_urlOrPath, name), target, true);
            }
        }
    }
}
