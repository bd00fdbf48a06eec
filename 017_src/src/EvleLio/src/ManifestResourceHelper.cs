/*
 * Extension method that reads an embedded resource as text, with the name resolved relative to the
 * namespace of the given type.
 */
using System;
using System.IO;
using System.Reflection;

namespace EvleLio
{
    public static class ManifestResourceHelper
    {
        public static String GetManifestResourceString(this Assembly assembly, Type type, string name)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            // Returns null when the resource is absent, and the StreamReader constructor then
            // throws ArgumentNullException.
            Stream streamFromResources = assembly.GetManifestResourceStream(type, name);
            using (StreamReader stream = new StreamReader(streamFromResources))
            {
                return stream.ReadToEnd();
            }
        }
    }
}
