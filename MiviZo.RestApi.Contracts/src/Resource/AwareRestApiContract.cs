/*
 * Carries telemetry rows plus an optional map position, timestamp and name for the device named by
 * TelemetryId.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Resource
{
    public class AwareRestApiContract
    {
        /// <summary>
        /// Required rejects empty strings, so a request that leaves the "" default unchanged fails
        /// validation.
        /// </summary>
        [Required]
        public string TelemetryId { get; set; } = "";

        public TelemetryDataRowRestApiContract[] TelemetryData { get; set; }

        [Range(-90.0, 90.0)]
        public double? MapLatitude { get; set; }

        [Range(-180.0, 180.0)]
        public double? MapLongitude { get; set; }

        public DateTime? ExternalTimeStamp { get; set; }

        public string Name { get; set; } = null;
    }
}
