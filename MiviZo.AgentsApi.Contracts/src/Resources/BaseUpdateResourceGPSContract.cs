/*
 * Carries a latitude and longitude pair for an optional monitoring id and modification time.
 */
using System;

namespace MiviZo.AgentsApi.Contracts.Resources
{
    public class BaseUpdateResourceGPSContract
    {
        public int? MonitoringId { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
        public DateTime? DateModified { get; set; }
    }
}
