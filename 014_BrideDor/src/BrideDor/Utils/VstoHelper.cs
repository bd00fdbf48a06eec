namespace BrideDor.Utils
{
    using System.IO;
    using System.Text;

    internal static class VstoHelper
    {
        public static string BuildManifestPath(string vstoFilePath)
        {
            return FilePathToFileUrl(vstoFilePath) + "|vstolocal";
        }

        private static string FilePathToFileUrl(string filePath)
        {
            StringBuilder uri = new StringBuilder();

            foreach (char v in filePath)
            {
                if (v == '&')
                    uri.Append(string.Format("%{0:X2}", (int)v));
                else if (v == Path.DirectorySeparatorChar || v == Path.AltDirectorySeparatorChar)
                    uri.Append('/');
                else
                    uri.Append(v);
            }

            if (uri.Length >= 2 && uri[0] == '/' && uri[1] == '/') // UNC path
                uri.Insert(0, "file:");
            else
                uri.Insert(0, "file:///");

            return uri.ToString();
        }
    }
}
