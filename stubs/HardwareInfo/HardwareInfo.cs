// Stand-in for the Hardware.Info library (not served here): only the members that
// Common.SystemInfoHelper calls. Values are read from /proc on Linux; what cannot be read stays
// empty (no video controllers are listed).
using System.Runtime.InteropServices;

namespace Hardware.Info;

public class MemoryStatus
{
    public ulong TotalPhysical { get; set; }
    public ulong AvailablePhysical { get; set; }
}

public class CPU
{
    public string Name { get; set; } = string.Empty;
    public uint NumberOfCores { get; set; }
    public uint MaxClockSpeed { get; set; }
}

public class VideoController
{
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string DriverVersion { get; set; } = string.Empty;
    public string DriverDate { get; set; } = string.Empty;
}

public class OS
{
    public string Name { get; set; } = string.Empty;
    public string VersionString { get; set; } = string.Empty;
}

public interface IHardwareInfo
{
    MemoryStatus MemoryStatus { get; }
    OS OperatingSystem { get; }
    List<CPU> CpuList { get; }
    List<VideoController> VideoControllerList { get; }

    void RefreshMemoryStatus();
    void RefreshOperatingSystem();
    void RefreshCPUList(bool includePercentProcessorTime = true, int millisecondsDelayBetweenTwoMeasurements = 500, bool includePerformanceCounter = true);
    void RefreshVideoControllerList();
}

public class HardwareInfo : IHardwareInfo
{
    public MemoryStatus MemoryStatus { get; private set; } = new MemoryStatus();
    public OS OperatingSystem { get; private set; } = new OS();
    public List<CPU> CpuList { get; private set; } = new List<CPU>();
    public List<VideoController> VideoControllerList { get; private set; } = new List<VideoController>();

    public void RefreshMemoryStatus()
    {
        var status = new MemoryStatus();
        foreach (var line in ReadLines("/proc/meminfo"))
        {
            // Lines look like "MemTotal:       16318396 kB".
            var parts = line.Split(':', 2);
            if (parts.Length != 2)
                continue;
            var value = parts[1].Trim().Split(' ')[0];
            if (!ulong.TryParse(value, out var kiloBytes))
                continue;
            if (parts[0] == "MemTotal")
                status.TotalPhysical = kiloBytes * 1024;
            else if (parts[0] == "MemAvailable")
                status.AvailablePhysical = kiloBytes * 1024;
        }
        MemoryStatus = status;
    }

    public void RefreshOperatingSystem()
    {
        OperatingSystem = new OS
        {
            Name = RuntimeInformation.OSDescription,
            VersionString = Environment.OSVersion.VersionString,
        };
    }

    public void RefreshCPUList(bool includePercentProcessorTime = true, int millisecondsDelayBetweenTwoMeasurements = 500, bool includePerformanceCounter = true)
    {
        var name = ReadLines("/proc/cpuinfo")
            .Where(l => l.StartsWith("model name"))
            .Select(l => l.Split(':', 2)[1].Trim())
            .FirstOrDefault() ?? RuntimeInformation.ProcessArchitecture.ToString();
        var maxFrequency = ReadLines("/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq")
            .Select(l => uint.TryParse(l.Trim(), out var kiloHertz) ? kiloHertz / 1000 : 0)
            .FirstOrDefault();

        CpuList = new List<CPU>
        {
            new CPU { Name = name, NumberOfCores = (uint)Environment.ProcessorCount, MaxClockSpeed = maxFrequency },
        };
    }

    public void RefreshVideoControllerList()
    {
        VideoControllerList = new List<VideoController>();
    }

    private static IEnumerable<string> ReadLines(string path)
    {
        return File.Exists(path) ? File.ReadAllLines(path) : Array.Empty<string>();
    }
}
