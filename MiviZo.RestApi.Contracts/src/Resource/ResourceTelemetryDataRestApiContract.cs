using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Resource
{
    /// <summary>
    /// [Required] rejects a null Data array, but an empty array passes.
    /// </summary>
    public class ResourceTelemetryDataRestApiContract
    {
        public string TelemetryId { get; set; }

        [Required]
        public TelemetryDataRowRestApiContract[] Data { get; set; }

        /// <summary>
        /// When the stored telemetry was last changed; filled on reads.
        /// </summary>
        public DateTime TimeStamp { get; set; }
    }
}
