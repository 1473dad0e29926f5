/*
 * Map-marker view of a victim, built by copying a VictimMarkerDto field by field and attaching
 * telemetry that the caller supplies separately. The parameterless constructor leaves every value
 * at its default, for serializers or object initializers.
 */
using Common.Enums.EntityEnums;
using Newtonsoft.Json;
using Common.JsonExt;
using System;
using DomainServices.Dto.Victims;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.MapObjects.Victims;

public class GetVictimMarkerContract
{
    #region Due to inheritance cannot throw exceptions or validate customly on empty string
    public Guid VictimId { get; set; }
    public string NumberPrefix { get; set; }
    public int Number { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public double MapLongitude { get; set; }
    public double MapLatitude { get; set; }
    public string MapAddress { get; set; }
    public double MarkerRotationAngle { get; set; }
    public VictimTriageEnum TriageEnum { get; set; }
    public string TelemetryId { get; set; }
    public VictimTelemetryContract Telemetry { get; set; }
    /// <summary>
    /// Links is written through JsonStringForceConverter rather than the default string handling.
    /// </summary>
    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }
    #endregion

    public GetVictimMarkerContract()
    {
    }

    /// <summary>
    /// Throws ArgumentNullException for a null dto, but telemetry is not checked and may be stored
    /// as null. TelemetryId comes from the dto while Telemetry comes from the argument, and nothing
    /// here ties the two together.
    /// </summary>
    public GetVictimMarkerContract(VictimMarkerDto dto, VictimTelemetryContract telemetry)
    {
        if (dto == null)
        {
            throw new ArgumentNullException(nameof(dto));
        }
        VictimId = dto.VictimId;
        NumberPrefix = dto.NumberPrefix;
        Number = dto.Number;
        FirstName = dto.FirstName;
        LastName = dto.LastName;
        MapLongitude = dto.MapLongitude;
        MapLatitude = dto.MapLatitude;
        MapAddress = dto.MapAddress;
        MarkerRotationAngle = dto.MarkerRotationAngle;
        TriageEnum = dto.TriageEnum;
        TelemetryId = dto.TelemetryId;
        Telemetry = telemetry;
        Links = dto.Links;
    }
}
