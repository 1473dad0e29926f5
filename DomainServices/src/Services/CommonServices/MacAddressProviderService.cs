/*
 * Lists the hardware addresses of the machine's network interfaces as dash-separated strings,
 * skipping interfaces whose physical address is empty.
 */
using System.Net.NetworkInformation;
using Common.Interfaces;

namespace Services.CommonServices;

public class MacAddressProviderService : IMacAddressProviderService
{
    public string[] Get()
    {
        return NetworkInterface.GetAllNetworkInterfaces()
            .Select(nic => nic.GetPhysicalAddress().ToString())
            .Where(x => !string.IsNullOrEmpty(x))
            .Select(x => FormatAddress(x))
            .ToArray();
    }

    private string FormatAddress(string value)
    {
        // Only a 12-character value without dashes is split into pairs, so 001A2B3C4D5E becomes
        // 00-1A-2B-3C-4D-5E; any other value is returned unchanged.
        if (!string.IsNullOrEmpty(value) && value.Length == 12 && !value.Contains("-"))
        {
            return value.Substring(0, 2) + "-" +
                   value.Substring(2, 2) + "-" +
                   value.Substring(4, 2) + "-" +
                   value.Substring(6, 2) + "-" +
                   value.Substring(8, 2) + "-" +
                   value.Substring(10, 2);
        }

        return value;
    }
}
