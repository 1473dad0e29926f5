/*
 * Request to update a victim marker's position, address, rotation and links, which ToDto turns
 * into an UpdateVictimMarkerDto.
 */
using Common.Attributes.Validation;
using Newtonsoft.Json;
using Common.JsonExt;
using System;
using DomainServices.Dto.Victims;

namespace DomainServices.Contracts.MapObjects.Victims;

public class UpdateVictimMarkerContract
{
    [TranslatedRequired]
    public Guid? VictimId { get; set; }
    [TranslatedRequired]
    public Guid? MapId { get; set; }
    public string MapAddress { get; set; }
    [TranslatedRequired]
    public double? MapLongitude { get; set; }
    [TranslatedRequired]
    public double? MapLatitude { get; set; }
    [TranslatedRequired]
    public double? MarkerRotationAngle { get; set; }
    [JsonConverter(typeof(JsonStringForceConverter))]
    public string Links { get; set; }

    /// <summary>
    /// Reads VictimId.Value and MarkerRotationAngle.Value, so either being null throws
    /// InvalidOperationException. Latitude and longitude pass through as nullable values, and MapId
    /// is not copied into the dto.
    /// </summary>
    public UpdateVictimMarkerDto ToDto()
    {
        return new UpdateVictimMarkerDto
        {
            Id = VictimId.Value,
            MapAddress = MapAddress,
            MapLongitude = MapLongitude,
            MapLatitude = MapLatitude,
            MarkerRotationAngle = MarkerRotationAngle!.Value,
            Links = Links
        };
    }
}
