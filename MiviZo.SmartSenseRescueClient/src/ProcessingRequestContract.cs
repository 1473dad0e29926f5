/*
 * Carries the identifiers that are posted as the JSON body to the start and stop endpoints.
 */
using System;

namespace MiviZo.SmartSenseRescueClient
{
    public class ProcessingRequestContract
    {
        public Guid MissionId { get; set; }
        public Guid MissionResourceId { get; set; }
        public string TelemetryId { get; set; }
    }
}
