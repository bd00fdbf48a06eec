// Stand-in for Squirrel.Windows' UpdateManager (the package is not served here): only the install root that the hooks use.
using System;
using System.IO;
using System.Reflection;

namespace Squirrel
{
    public class UpdateManager : IDisposable
    {
        public UpdateManager(string urlOrPath)
        {
            // An installed app runs from <root>\app-<version>\, so the root is the folder above the running program's.
            var exeFolder = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(UpdateManager).Assembly).Location);
            RootAppDirectory = Path.GetDirectoryName(exeFolder);
        }

        public string RootAppDirectory { get; }

        public void Dispose()
        {
        }
    }
}
