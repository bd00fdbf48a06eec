/*
 * Static helpers that return the executing assembly's major.minor.build version, and return "/"
 * unless a URL already ends with one (null counts as empty).
 */
using System;
using System.Reflection;

namespace EvleLio
{
    public static class CommonUtils
    {
        public static string GetCurrentAssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
        }

        public static string GetUrlSeparator(string url)
        {
            return (url  ?? "").EndsWith("/") ? "" : "/";
        }
    }
}
