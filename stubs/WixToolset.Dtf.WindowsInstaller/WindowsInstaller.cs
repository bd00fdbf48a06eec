// Stand-in for WiX DTF's WixToolset.Dtf.WindowsInstaller (the package is not served here).
// Windows Installer hands a Session to each custom action; here the caller makes one over a writer that receives the log.
using System;
using System.IO;

namespace WixToolset.Dtf.WindowsInstaller
{
    /// <summary>The result a custom action returns to Windows Installer.</summary>
    public enum ActionResult
    {
        Success,
        Failure
    }

    /// <summary>Marks a method that Windows Installer can call as a custom action.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
    }

    /// <summary>The installer session a custom action runs in.</summary>
    public class Session
    {
        private readonly TextWriter _log;

        public Session(TextWriter log)
        {
            _log = log ?? throw new ArgumentNullException(nameof(log));
        }

        /// <summary>Writes a message to the installer's log.</summary>
        public void Log(string msg)
        {
            _log.WriteLine(msg);
        }
    }
}
