/*
 * One named telemetry value: only Name is required, and DataType and Value are free strings.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Resource
{
    public class TelemetryDataRowRestApiContract
    {
        [Required]
        public string Name { get; set; }

        public string DataType { get; set; }
        public string Value { get; set; }
    }
}
