/*
 * Returns the hardware address, as hex digits without separators, of the first interface that is
 * up and has a non-empty physical address. It returns null when no interface qualifies, and the
 * order is as the operating system reports it.
 */
using System.Linq;

using System.Net.NetworkInformation;

namespace Common
{
    public class NetworkInterfaceHelper
    {
        public static string MacAddress
        {
            get
            {
                return (from nic in NetworkInterface.GetAllNetworkInterfaces()
                        where nic.OperationalStatus == OperationalStatus.Up && nic.GetPhysicalAddress().GetAddressBytes().Length != 0
                        select nic.GetPhysicalAddress().ToString()).FirstOrDefault();
            }
        }
    }
}
