using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Threading;

namespace AutomationCommon
{
    /// <summary>
    /// Finds the application process behind a window or process id.
    /// </summary>
    /// <remarks>
    /// Host processes are mapped to the app they host: the window of a UWP app belongs to ApplicationFrameHost,
    /// whose child window belongs to the app; a WebView2 process (msedgewebview2) is mapped to the process
    /// that started the WebView2 browser process. <see cref="ProcessInfo.OriginalProcess"/> keeps the host.
    /// </remarks>
    public static class ProcessHelper
    {
        /// <summary>
        /// Gets the application process that owns a window.
        /// </summary>
        /// <param name="hwnd">A top-level or child window.</param>
        /// <param name="process">The application process; null when it could not be found.</param>
        /// <returns>True if the process was found; false if the window is gone or its process could not be queried.</returns>
        public static bool TryGetAppProcess(HWND hwnd, out ProcessInfo process)
        {
            process = null;

            if (hwnd == default)
            {
                return false;
            }

            PInvoke.GetWindowThreadProcessId(hwnd, out var processId);
            if (processId == 0)
            {
                return false;
            }

            var windowProcess = QueryProcess((int)processId);
            if (windowProcess == null)
            {
                return false;
            }

            if (windowProcess.Name.Equals(ApplicationFrameHostName, StringComparison.OrdinalIgnoreCase))
            {
                var appProcessId = FindHostedProcessId(hwnd, processId);
                var appProcess = appProcessId != 0 ? QueryProcess((int)appProcessId) : null;
                if (appProcess != null)
                {
                    process = appProcess.WithOriginalProcess(windowProcess);
                    return true;
                }
            }

            process = MapToHostApp(windowProcess);
            return true;
        }

        /// <summary>
        /// Gets the application process for a process id (e.g. a UI Automation element's process id).
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <param name="process">On entry, a process obtained earlier, which is kept if it was obtained for the same,
        /// still running process; on return, the application process, or null when it could not be found.</param>
        /// <returns>True if the process was found; false otherwise.</returns>
        public static bool TryGetAppProcess(int processId, ref ProcessInfo process)
        {
            if (processId <= 0)
            {
                process = null;
                return false;
            }

            if (process != null && process.OriginalProcess.Id == processId && process.OriginalProcess.FullImageName.Length > 0)
            {
                using (var handle = OpenProcess(processId))
                {
                    if (!handle.IsInvalid &&
                        string.Equals(QueryFullImageName(handle), process.OriginalProcess.FullImageName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            var found = QueryProcess(processId);
            process = found != null ? MapToHostApp(found) : null;
            return process != null;
        }

        /// <summary>
        /// Determines whether two processes are the same application: the same packaged app (Application User Model ID)
        /// or, for unpackaged apps, the same executable file name. This is the identity that per-app settings use.
        /// </summary>
        /// <param name="x">A process, or null.</param>
        /// <param name="y">A process, or null.</param>
        /// <returns>True if both are the same application; false otherwise or if either is null.</returns>
        public static bool AreSame(ProcessInfo x, ProcessInfo y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            if (x.HasAppUserModelId || y.HasAppUserModelId)
            {
                return string.Equals(x.AppUserModelId, y.AppUserModelId, StringComparison.OrdinalIgnoreCase);
            }

            return string.Equals(x.FileName, y.FileName, StringComparison.OrdinalIgnoreCase);
        }

        private static ProcessInfo MapToHostApp(ProcessInfo process)
        {
            var current = process;

            for (var depth = 0; depth < MaxHostDepth && current.Name.Equals(WebView2Name, StringComparison.OrdinalIgnoreCase); depth++)
            {
                var parentId = GetParentProcessId(current.Id);
                if (parentId <= SystemProcessId)
                {
                    break;
                }

                var parent = QueryProcess(parentId);
                if (parent == null)
                {
                    break;
                }

                current = parent;
            }

            return ReferenceEquals(current, process) ? process : current.WithOriginalProcess(process);
        }

        private static uint FindHostedProcessId(HWND frameWindow, uint frameProcessId)
        {
            uint hostedProcessId = 0;

            PInvoke.EnumChildWindows(frameWindow, (child, _) =>
            {
                PInvoke.GetWindowThreadProcessId(child, out var childProcessId);
                if (childProcessId != 0 && childProcessId != frameProcessId)
                {
                    hostedProcessId = childProcessId;
                    return false;
                }

                return true;
            }, default);

            return hostedProcessId;
        }

        private static ProcessInfo QueryProcess(int processId)
        {
            using (var handle = OpenProcess(processId))
            {
                if (!handle.IsInvalid)
                {
                    var fullImageName = QueryFullImageName(handle);
                    if (!string.IsNullOrEmpty(fullImageName))
                    {
                        return new ProcessInfo(processId, null, fullImageName, QueryAppUserModelId(handle));
                    }
                }
            }

            // Protected and system processes can't be opened; their name is still listed.
            try
            {
                using (var process = Process.GetProcessById(processId))
                {
                    return new ProcessInfo(processId, process.ProcessName, null, null);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is Win32Exception)
            {
                // The process has exited.
                return null;
            }
        }

        private static SafeHandle OpenProcess(int processId) =>
            PInvoke.OpenProcess_SafeHandle(ProcessQueryLimitedInformation, false, (uint)processId);

        private static unsafe string QueryFullImageName(SafeHandle handle)
        {
            var capacity = 260;

            while (true)
            {
                var buffer = new char[capacity];
                var size = (uint)capacity;

                fixed (char* p = buffer)
                {
                    if (PInvoke.QueryFullProcessImageName(handle, ProcessNameWin32, p, ref size))
                    {
                        return new string(buffer, 0, (int)size);
                    }
                }

                if (Marshal.GetLastWin32Error() != ErrorInsufficientBuffer || capacity >= MaxPath)
                {
                    return null;
                }

                capacity = Math.Min(capacity * 4, MaxPath);
            }
        }

        private static unsafe string QueryAppUserModelId(SafeHandle handle)
        {
            var length = PInvoke.APPLICATION_USER_MODEL_ID_MAX_LENGTH;

            for (var attempt = 0; attempt < 2; attempt++)
            {
                var buffer = new char[length];

                fixed (char* p = buffer)
                {
                    var result = (uint)PInvoke.GetApplicationUserModelId(handle, ref length, p);
                    if (result == ErrorSuccess)
                    {
                        // length includes the terminating null.
                        return new string(buffer, 0, (int)Math.Max(0, length - 1)).TrimEnd('\0');
                    }

                    if (result != ErrorInsufficientBuffer)
                    {
                        // APPMODEL_ERROR_NO_APPLICATION (15703) for unpackaged processes.
                        return null;
                    }
                }
            }

            return null;
        }

        private static unsafe int GetParentProcessId(int processId)
        {
            using (var handle = OpenProcess(processId))
            {
                if (handle.IsInvalid)
                {
                    return 0;
                }

                PROCESS_BASIC_INFORMATION info;
                uint returnLength = 0;
                var status = PInvoke.NtQueryInformationProcess(handle, ProcessBasicInformation, &info, (uint)sizeof(PROCESS_BASIC_INFORMATION), ref returnLength);

                return status >= 0 ? (int)info.InheritedFromUniqueProcessId.ToUInt64() : 0;
            }
        }

        private const string ApplicationFrameHostName = "ApplicationFrameHost";
        private const string WebView2Name = "msedgewebview2";
        private const int MaxHostDepth = 4;
        private const int SystemProcessId = 4;
        private const int MaxPath = 32767;

        private const uint ErrorSuccess = 0;
        private const int ErrorInsufficientBuffer = 122;

        private const PROCESS_ACCESS_RIGHTS ProcessQueryLimitedInformation = (PROCESS_ACCESS_RIGHTS)0x1000;
        private const PROCESS_NAME_FORMAT ProcessNameWin32 = 0;
        private const PROCESSINFOCLASS ProcessBasicInformation = 0;
    }
}
