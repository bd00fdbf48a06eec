/*
 * Static helpers that check the build location, install an embedded certificate into the current
 * user's trusted publisher store, read the assembly version and choose a URL separator.
 */
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace EvleLio
{
    public static class CommonUtils
    {
        public static bool IsDevelopment
        {
            // Returns true only when the code base path contains "/bin/Release/"; any other
            // location gives false.
            get { return Assembly.GetExecutingAssembly().CodeBase.Contains("/bin/Release/"); }
        }

        public static void InstallCertificate()
        {
            byte[] rawData;
            // The Type overload scopes the name by CommonUtils' namespace, so this opens the
            // resource "EvleLio.orpheus.cer".
            using (var stream = typeof(CommonUtils).Assembly.GetManifestResourceStream(typeof(CommonUtils), "orpheus.cer"))
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                rawData = memoryStream.ToArray();
            }

            var cert = new X509Certificate2(rawData);
            var store = new X509Store(StoreName.TrustedPublisher, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
            }
            finally
            {
                store.Close();
            }
        }

        public static string GetCurrentAssemblyVersion()
        {
            // ToString(3) keeps major, minor and build, for example "1.2.3".
            return Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
        }

        public static string GetUrlSeparator(string url)
        {
            return (url ?? "").EndsWith("/") ? "" : "/";
        }
    }
}
