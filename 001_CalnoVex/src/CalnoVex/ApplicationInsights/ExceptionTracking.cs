/*
 * Reports an exception to the shared telemetry client on a thread-pool task, with the total CPU
 * percentage from a WMI query and the available and total physical memory attached as
 * measurements. Any failure while sending is swallowed, so the returned task does not fault.
 */
namespace CalnoVex
{
    using Microsoft.VisualBasic.Devices;
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Threading.Tasks;

    public class ExceptionTracking : AppInsightTracking
    {
        /// <summary>
        /// Track an exception
        /// </summary>
        public Task Track(Exception exception)
        {
            return Task.Run(() =>
            {
                try
                {
                    Dictionary<string, double> measurement = new Dictionary<string, double>();
                    // Sampling has its own catch so that the exception is still sent, with any
                    // measurements added before the failure.
                    try
                    {
                        var computer = new ComputerInfo();

                        int cpuUsage = GetCPUUsage();

                        measurement.Add("% CPU Usage", cpuUsage);
                        // Integer division of the byte count truncates to whole megabytes, e.g.
                        // 8589934592 bytes gives 8192.
                        measurement.Add("Available Memory (MB)", computer.AvailablePhysicalMemory / 1048576);
                        measurement.Add("Total Memory (MB)", computer.TotalPhysicalMemory / 1048576);
                    }
                    catch { }

                    _telemetryClient.Value.TrackException(exception, null, measurement);
                }
                catch { }
            });
        }

        /// <summary>
        /// Retrieve the cpu usage
        /// </summary>
        private int GetCPUUsage()
        {
            using (var performanceCounter = new ManagementObjectSearcher("Select PercentProcessorTime From Win32_PerfFormattedData_PerfOS_Processor Where Name ='_Total'"))
            {
                using (ManagementObjectCollection results = performanceCounter.Get())
                {
                    foreach (ManagementBaseObject mo in results)
                    {
                        using (mo)
                        {
                            // Only the first row is read; if the query yields no rows, the loop
                            // never runs and 0 is returned.
                            return Convert.ToInt32(mo["PercentProcessorTime"]);
                        }
                    }
                }
            }

            return 0;
        }
    }
}
