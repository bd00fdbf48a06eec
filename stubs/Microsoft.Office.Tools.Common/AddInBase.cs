// Stand-in for the VSTO runtime's Microsoft.Office.Tools.AddInBase (Microsoft.Office.Tools.Common; not served by any registry
// here): the base of an add-in's ThisAddIn, with the members the add-ins use only. The VSTO runtime creates ThisAddIn inside
// Office, asks it for its ribbon and raises Startup and Shutdown; nothing here runs it.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        public event EventHandler Startup;

        public event EventHandler Shutdown;

        // The Ribbon XML ribbon Office asks the add-in for; none by default.
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }
    }
}
