// Stand-in for VSTO's Microsoft.Office.Tools.AddInBase (not served by any registry here): the base of an add-in's ThisAddIn,
// with the members the add-in uses only. The VSTO runtime creates ThisAddIn inside Office, asks it for its ribbon before
// Startup, raises Startup once the add-in is loaded and Shutdown before it unloads; nothing here runs it.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        public event EventHandler Startup;
        public event EventHandler Shutdown;

        // The object whose GetCustomUI gives Office the add-in's ribbon XML and whose methods are its callbacks.
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject() => null;

        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);

        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);
    }
}
