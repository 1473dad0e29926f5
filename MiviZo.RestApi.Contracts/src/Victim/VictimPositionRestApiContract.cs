using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Validators;

namespace MiviZo.RestApi.Contracts.Victim;

/// <summary>
/// [Required] on decimal? rejects a missing value. Range then checks the bounds inclusively, for
/// example 90 passes and 90.0001 fails.
/// </summary>
public class VictimPositionRestApiContract
{
    [Required]
    [Range(-90.0, 90.0)]
    public decimal? MapLatitude { get; set; }


    [Required]
    [Range(-180.0, 180.0)]
    public decimal? MapLongitude { get; set; }
    
    public string MapAddress { get; set; }
    
    public DateTime? ExternalTimestamp { get; set; }
    
    /// <summary>
    /// TelemetryId determines whether to use device position or external-provided position
    /// When set, device position takes priority; when null, external position is used
    /// </summary>
    public string TelemetryId { get; set; }
}
