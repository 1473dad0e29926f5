/*
 * Gathers host details for logging: OS, CPU, GPU, memory and IPv4 addresses, mostly through the
 * Hardware.Info library. The static constructor reads OS data synchronously and starts the CPU
 * name, frequency and core-count lookups on background tasks. Because of this, Cpu and CpuCores
 * can still be unset when first read. GPU fields are filled only when SetGpuInfo runs, which
 * GetApplicationInfo does before building its startup text. Each lookup catches its own
 * exceptions, logs them wrapped in SystemInfoHelperException, and leaves the value empty or
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Common.Exceptions;
using Common.Logging;
using Hardware.Info;

namespace Common
{
    public static class SystemInfoHelper
    {
        /// <summary>
        /// One instance shared by every lookup, including the two background CPU tasks from the
        /// static constructor.
        /// </summary>
        private static readonly IHardwareInfo _hardwareInfo;

        public static string Gpu { get; private set; }
        public static string GpuDriverVersion { get; private set; }
        /// <summary>
        /// Stays DateTime.MinValue unless a driver date parses; unlike the other properties, its
        /// setter is public.
        /// </summary>
        public static DateTime GpuDriverDate { get; set; }
        public static int CpuCores { get; private set; }
        public static string Cpu { get; private set; }
        public static int CpuFrequency { get; private set; }
        public static string OSFullName { get; private set; }
        public static string OSVersion { get; private set; }
        public static string OSPlatform { get; private set; }

        /// <summary>
        /// Refreshes memory status on every read. Integer division by 1048576 truncates to whole
        /// MB, so 3221225472 bytes gives "3072 MB".
        /// </summary>
        public static string AvailableMemory
        {
            get
            {
                try
                {
                    _hardwareInfo.RefreshMemoryStatus();
                    var availablePhysicalMemoryInBytes = _hardwareInfo.MemoryStatus.AvailablePhysical;
                    var availablePhysicalMemoryInMb = availablePhysicalMemoryInBytes / 1048576;
                    return availablePhysicalMemoryInMb + " MB";
                }
                catch (Exception exception)
                {
                    var logger = new NLogLogger();
                    logger.Error(new SystemInfoHelperException(exception));
                    // A failure yields an empty string, so the startup text shows a blank value.
                    return string.Empty;
                }
            }
        }

        public static string TotalPhysicalMemory
        {
            get
            {
                try
                {
                    _hardwareInfo.RefreshMemoryStatus();
                    var totalPhysicalMemoryInBytes = _hardwareInfo.MemoryStatus.TotalPhysical;
                    var totalPhysicalMemoryInMb = totalPhysicalMemoryInBytes / 1048576;
                    return totalPhysicalMemoryInMb + " MB";
                }
                catch (Exception exception)
                {
                    var logger = new NLogLogger();
                    logger.Error(new SystemInfoHelperException(exception));
                    return string.Empty;
                }
            }
        }

        public static string IpAddresses
        {
            get
            {
                try
                {
                    var ipAddresses = new List<string>();

                    // Resolves this host's own name through DNS and keeps only IPv4 (InterNetwork)
                    // addresses, joined by ", ". No IPv4 address gives an empty string.
                    var hostEntry = Dns.GetHostEntry(Dns.GetHostName());

                    var addresses = hostEntry.AddressList;

                    foreach (var address in addresses)
                    {
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            ipAddresses.Add(address.ToString());
                        }
                    }

                    return string.Join(", ", ipAddresses);
                }
                catch (Exception exception)
                {
                    var logger = new NLogLogger();
                    logger.Error(new SystemInfoHelperException(exception));
                    return string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Has no try/catch, unlike the other properties, so errors from Dns.GetHostName reach the
        /// caller.
        /// </summary>
        public static string DnsName => Dns.GetHostName();
        
        private static void SetGpu()
        {
            try
            {
                _hardwareInfo.RefreshVideoControllerList();
                var videoController = _hardwareInfo.VideoControllerList.FirstOrDefault();
                // Uses only the first video controller. Falls back to Description when Name is
                // null, and to empty when there is no controller.
                Gpu = videoController?.Name ?? videoController?.Description ?? string.Empty;
            }
            catch (Exception exception)
            {
                var logger = new NLogLogger();
                logger.Error(new SystemInfoHelperException(exception));
            }
        }

        private static void SetCpuCores()
        {
            try
            {
                // SetCpu refreshes the CPU list with the same arguments, so the two background
                // tasks repeat this work.
                _hardwareInfo.RefreshCPUList(true, 500, true);
                // Cores are summed across all listed CPUs; two entries of 8 cores give 16.
                var coreCount = _hardwareInfo.CpuList.Sum(cpu => (int)cpu.NumberOfCores);
                CpuCores = coreCount;
            }
            catch (Exception exception)
            {
                var logger = new NLogLogger();
                logger.Error(new SystemInfoHelperException(exception));
            }
        }
        
        private static void SetCpu()
        {
            try
            {
                _hardwareInfo.RefreshCPUList(true, 500, true);
                var cpu = _hardwareInfo.CpuList.FirstOrDefault();
                if (cpu != null)
                {
                    Cpu = cpu.Name;
                    // Name and frequency come from the first listed CPU only; MaxClockSpeed is
                    // cast to int.
                    CpuFrequency = (int)cpu.MaxClockSpeed;
                }
            }
            catch (Exception exception)
            {
                var logger = new NLogLogger();
                logger.Error(new SystemInfoHelperException(exception));
            }
        }

        private static void SetGpuDrivers()
        {
            try
            {
                _hardwareInfo.RefreshVideoControllerList();
                var videoController = _hardwareInfo.VideoControllerList.FirstOrDefault();
                if (videoController != null)
                {
                    GpuDriverVersion = videoController.DriverVersion;
                    // Parsed with current-culture DateTime.TryParse; an empty or unparsable date
                    // leaves GpuDriverDate unchanged.
                    if (!string.IsNullOrEmpty(videoController.DriverDate) 
                        && DateTime.TryParse(videoController.DriverDate, out var driverDate))
                    {
                        GpuDriverDate = driverDate;
                    }
                }
            }
            catch (Exception exception)
            {
                var logger = new NLogLogger();
                logger.Error(new SystemInfoHelperException(exception));
            }
        }
        
        /// <summary>
        /// Runs once, before the first access to any member of this class.
        /// </summary>
        static SystemInfoHelper()
        {
            _hardwareInfo = new HardwareInfo();

            try
            {
                _hardwareInfo.RefreshOperatingSystem();
                var os = _hardwareInfo.OperatingSystem;
                OSFullName = os.Name;
                OSVersion = os.VersionString;
                // The platform name is picked from RuntimeInformation, then bitness is appended,
                // giving for example "Linux x64".
                OSPlatform = RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows) ? "Windows" :
                            RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux) ? "Linux" :
                            RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX) ? "macOS" : "Unknown";
                OSPlatform += Environment.Is64BitOperatingSystem ? " x64" : " x86";
            }
            catch (Exception exception)
            {
                var logger = new NLogLogger();
                logger.Error(new SystemInfoHelperException(exception));
                // The fallback uses runtime data only; OSPlatform becomes the architecture name
                // alone, such as "X64", without an OS name.
                OSFullName = RuntimeInformation.OSDescription;
                OSVersion = Environment.OSVersion.VersionString;
                OSPlatform = RuntimeInformation.OSArchitecture.ToString();
            }

            // Fire-and-forget: neither task is awaited, and their results land in the static
            // properties whenever they finish.
            Task.Run(() =>
            {
                SetCpu();
            });
            
            Task.Run(() =>
            {
                SetCpuCores();
            });
        }

        public static void SetGpuInfo()
        {
            SetGpu();
            SetGpuDrivers();
        }

        /// <summary>
        /// Re-reads GPU data on each call. Cpu and CpuCores show whatever the background tasks have
        /// stored so far, which can be null and 0 early on.
        /// </summary>
        public static string GetApplicationInfo()
        {
            SetGpuInfo();

            // GetExecutingAssembly is the assembly holding this helper, so the version printed is
            // that assembly's version.
            var text = Environment.NewLine
                       + "Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + Environment.NewLine
                       + "Application starting." + Environment.NewLine
                       + "Total physical memory: " + TotalPhysicalMemory + Environment.NewLine
                       + "OS: " + OSFullName + Environment.NewLine
                       + "OS version: " + OSVersion + Environment.NewLine
                       + "OS platform: " + OSPlatform + Environment.NewLine
                       + "Processor: " + Cpu + " (" + CpuCores + ")" + Environment.NewLine
                       + "Graphic Adapter: " + Gpu + Environment.NewLine
                       + "GPU Driver Version: " + GpuDriverVersion + Environment.NewLine
                       + "GPU Driver Date: " + GpuDriverDate + Environment.NewLine
                       + "IP Address: " + IpAddresses + Environment.NewLine
                       + "Extended log: " + ApplicationHelper.ExtendedLog;
            return text;
        }
    }
}
