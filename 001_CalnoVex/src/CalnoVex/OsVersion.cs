/*
 * Reads the operating system version once through the native RtlGetVersion call, falling back to
 * Environment.OSVersion if that call reports failure, and exposes the result plus a build
 * threshold check.
 */
using System;
using System.Runtime.InteropServices;

namespace CalnoVex
{
    public static class OsVersion
    {
        [DllImport("ntdll.dll")]
        private static extern int RtlGetVersion(ref RTL_OSVERSIONINFOEX lpVersionInformation);

        /// <summary>
        /// Static field initializers run in textual order, so this must stay above
        /// IsRedstoneOneOrNewer, which reads it.
        /// </summary>
        private static readonly Version _version = InitVersion();

        public static Version Version => _version;

        /// <summary>
        /// True for 10.0.19041 and false for 6.3.9600.
        /// </summary>
        public static bool IsRedstoneOneOrNewer { get; } = _version >= new Version(10, 0, 14393);

        private static Version InitVersion()
        {
            var osvi = new RTL_OSVERSIONINFOEX();
            // The native call reads this size field to learn the structure layout, so it must be
            // set first.
            osvi.dwOSVersionInfoSize = (uint)Marshal.SizeOf(osvi);
            // A nonzero status means failure.
            if (RtlGetVersion(ref osvi) != 0)
                return Environment.OSVersion.Version;
            return new Version((int)osvi.dwMajorVersion, (int)osvi.dwMinorVersion, (int)osvi.dwBuildNumber);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RTL_OSVERSIONINFOEX
        {
            internal uint dwOSVersionInfoSize;
            internal uint dwMajorVersion;
            internal uint dwMinorVersion;
            internal uint dwBuildNumber;
            internal uint dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            internal string szCSDVersion;
        }
    }
}
