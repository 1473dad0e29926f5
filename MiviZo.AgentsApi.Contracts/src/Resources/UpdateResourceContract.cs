/*
 * Carries one resource update whose FMS value and coordinates are nullable so each can be left
 * out, with offset and external ids.
 */
using System;

namespace MiviZo.AgentsApi.Contracts.Resources
{
    public class UpdateResourceContract
    {
        public int? MonitoringId { get; set; }
        public int Offset { get; set; }
        public string? ResourceExternalId { get; set; }
        public string? MissionExternalId { get; set; }
        public int? FMS { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public DateTime? DateModified { get; set; }
    }
}
