/*
 * Drone sensor list response; each sensor is described by a name and a serial.
 */
using System.Collections.Generic;

namespace Contracts.Resources.BranemexLive
{
    public class MacsDroneSensorsResponseContract
    {
        public List<MacsDroneSensorContract> Sensors { get; set; }
    }

    public class MacsDroneSensorContract
    {
        public string Name { get; set; }
        public string Serial { get; set; }
    }
}
