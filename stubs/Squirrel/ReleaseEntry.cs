// Stand-in for Squirrel.Windows' ReleaseEntry: one line of a RELEASES file, "SHA1 Filename Filesize".
using System;
using System.Text.RegularExpressions;

namespace Squirrel
{
    public class ReleaseEntry
    {
        public ReleaseEntry(string filename)
        {
            Filename = filename;
            // Squirrel names packages <id>-<version>[-full|-delta].nupkg.
            var match = Regex.Match(filename, @"-(\d+(\.\d+){1,3})(-full|-delta)?\.nupkg$", RegexOptions.IgnoreCase);
            Version = match.Success ? new Version(match.Groups[1].Value) : null;
            IsDelta = filename.EndsWith("-delta.nupkg", StringComparison.OrdinalIgnoreCase);
        }

        public string Filename { get; }

        public Version Version { get; }

        public bool IsDelta { get; }

        /// <summary>Reads a RELEASES line; null if it is not one.</summary>
        public static ReleaseEntry ParseReleaseEntry(string line)
        {
            var parts = (line ?? string.Empty).Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length == 3 && long.TryParse(parts[2], out _) ? new ReleaseEntry(parts[1]) : null;
        }
    }
}
