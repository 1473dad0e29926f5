/*
 * Builds an error record stamped with the machine's addresses, DNS name, application version,
 * memory, GPU, CPU and operating system. Each of the other constructors chains to the
 * parameterless one to collect these values, then sets the message, details and priority. The
 * exception form takes its details from ExceptionHelper.BuildExceptionDetailsMessage.
 */
using System;
using Common.Enums;

namespace Common.Exceptions;

public class ErrorToAdd
{
    public string IpAddress { get; set;  }
    public string DnsName { get; set;  }
    public string Version { get; set;  }
    public string AvailableMemory { get; set;  }
    public string TotalPhysicalMemory { get; set;  }
    public string Gpu { get; set;  }
    public int NumberOfCpu { get; set;  }
    public string Cpu { get; set;  }
    public string OperatingSystem { get; set;  }
    public string Message { get; set;  }
    public string Details { get; set;  }
    public ErrorPriorityEnum Priority { get; set;  }

    public ErrorToAdd()
    {
        IpAddress = SystemInfoHelper.IpAddresses;
        DnsName = SystemInfoHelper.DnsName;
        Version = ApplicationHelper.VersionNumber.ToString();

        AvailableMemory = SystemInfoHelper.AvailableMemory;
        TotalPhysicalMemory = SystemInfoHelper.TotalPhysicalMemory;
        Gpu = SystemInfoHelper.Gpu;
        NumberOfCpu = SystemInfoHelper.CpuCores;
        Cpu = SystemInfoHelper.Cpu;
        // Example: name X, version Y and platform Z give "X, Y, Z." including the trailing period.
        OperatingSystem = $"{SystemInfoHelper.OSFullName}, {SystemInfoHelper.OSVersion}, {SystemInfoHelper.OSPlatform}.";
    }

    /// <summary>
    /// displayForUser true gives Low priority and false gives High. Passing null as the helper's
    /// flag leaves the "Displayed for user" line out of Details.
    /// </summary>
    public ErrorToAdd(Exception ex, string additionalMessage, bool displayForUser)
        :this()
    {
        Message = ex.Message;
        Details = ExceptionHelper.BuildExceptionDetailsMessage(ex, additionalMessage, null);
        Priority = displayForUser ? ErrorPriorityEnum.Low : ErrorPriorityEnum.High;
    }

    public ErrorToAdd(string message, ErrorPriorityEnum priority) 
        : this()
    {
        Message = message;
        Details = string.Empty;
        Priority = priority;
    }

    public ErrorToAdd(string message, ErrorPriorityEnum priority, string details)
        : this()
    {
        Message = message;
        Details = details;
        Priority = priority;
    }
}
