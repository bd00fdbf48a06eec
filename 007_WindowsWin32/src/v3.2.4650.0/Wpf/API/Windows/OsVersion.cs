/*
 * Reads the running OS version once through ntdll's RtlGetVersion and exposes it with a few
 * precomputed build thresholds. The threshold properties depend on _version being initialized
 * first, which holds only because static initializers run in textual order and it is declared
 * above them.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Windows.Win32
{
    public static class OsVersion
    {
        [DllImport("ntdll.dll")]
        [SuppressUnmanagedCodeSecurity]
        private static extern int RtlGetVersion(ref RTL_OSVERSIONINFOEX lpVersionInformation);

        private static Version InitVersion()
        {
            var info = new RTL_OSVERSIONINFOEX();
            // The size field must be filled before the call so the API knows which structure
            // layout it was given.
            info.dwOSVersionInfoSize = (uint)Marshal.SizeOf(info);
            RtlGetVersion(ref info);
            return new Version(
                (int)info.dwMajorVersion,
                (int)info.dwMinorVersion,
                (int)info.dwBuildNumber);
        }

        public static Version Version => _version;
        private static readonly Version _version = InitVersion();

        /// <summary>
        /// Each flag compares major.minor.build; for example, 10.0.19045 passes the 20H1 check
        /// (19045 ≥ 19041) but fails the Windows 11 one (below 22000).
        /// </summary>
        public static bool IsRedstoneOneOrNewer { get; }
            = _version >= new Version(10, 0, 14393);
        public static bool IsWindows10_20H1OrGreater { get; }
            = _version >= new Version(10, 0, 19041);
        public static bool IsWindows11OrGreater { get; }
            = _version >= new Version(10, 0, 22000);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RTL_OSVERSIONINFOEX
        {
            internal uint dwOSVersionInfoSize;
            internal uint dwMajorVersion;
            internal uint dwMinorVersion;
            internal uint dwBuildNumber;
            internal uint dwPlatformId;
            /// <summary>
            /// ByValTStr with SizeConst 128 marshals the string as an inline 128-character buffer,
            /// so Marshal.SizeOf counts it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            internal string szCSDVersion;
        }
    }
}
