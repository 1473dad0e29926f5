/*
 * Telemetry rows for a victim's device; Data is required, so a null array fails validation.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Resource;

namespace MiviZo.RestApi.Contracts.Victim;

public class VictimTelemetryDataRestApiContract
{
    public string TelemetryId { get; set; }

    [Required]
    public TelemetryDataRowRestApiContract[] Data { get; set; }
}
