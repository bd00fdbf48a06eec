/*
 * Builds Squirrel's per-version app folder path; for example, version 1.2.3 gives the root plus
 * "app-1.2.3".
 */
using System.IO;
using NuGet;

namespace EvleLio
{
    public static class SquirrelUtility
    {
        public static string AppDirForVersion(string rootAppDirectory, SemanticVersion version)
        {
            var appDirName = "app-" + version;

            return Path.Combine(rootAppDirectory, appDirName);
        }
    }
}
