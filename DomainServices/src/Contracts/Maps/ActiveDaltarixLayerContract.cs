/*
 * Carries a latitude, longitude and optional mission for an active Daltarix layer.
 */
using System;

namespace Contracts.Maps
{
    public class ActiveDaltarixLayerContract
    {
        public Guid? MissionId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
