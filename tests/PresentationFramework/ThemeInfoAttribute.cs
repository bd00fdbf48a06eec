// Stand-in for PresentationFramework's System.Windows.ThemeInfoAttribute and ResourceDictionaryLocation (WPF is not in Mono).
using System;

namespace System.Windows
{
    public enum ResourceDictionaryLocation
    {
        None,
        SourceAssembly,
        ExternalAssembly
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
        }
    }
}
