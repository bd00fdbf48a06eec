/*
 * Exposes the application and toolkit name and version strings of an IAccessibleApplication,
 * reading each one from COM on every access. The typed InnerObject is private, so outside callers
 * see only the base object property.
 */
using IAccessible2Lib;

namespace ManagedIAccessible2
{
    public class AccessibleApplication : ManagedObject
    {
        public AccessibleApplication(IAccessibleApplication innerObject) : base(innerObject)
        {
        }

        private new IAccessibleApplication InnerObject => (IAccessibleApplication)base.InnerObject;

        public string AppName => InnerObject.appName;

        public string AppVersion => InnerObject.appVersion;

        public string ToolkitName => InnerObject.toolkitName;

        public string ToolkitVersion => InnerObject.toolkitVersion;
    }
}
