/*
 * Carries the validated input for creating a map marker and converts it into a CreateMapMarkerDto.
 */
using Common.Attributes.Validation;
using DomainServices.Dto.MapMarkers;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.MapObjects.MapMarkers;

/// <summary>
/// Represents the input when creating a new MapMarker
/// </summary>
public class CreateMapMarkerContract
{
    [TranslatedRequired]
    public Guid? MapId { get; set; }

    public string MapAddress { get; set; }

    public MapColorsEnum Color { get; set; }

    [TranslatedRequired]
    public double? MapLongitude { get; set; }

    [TranslatedRequired]
    public double? MapLatitude { get; set; }

    /// <summary>
    /// Unwraps the coordinates with .Value, so it expects the TranslatedRequired checks to have
    /// passed. A null longitude or latitude throws InvalidOperationException here. MapId is not
    /// copied into the dto.
    /// </summary>
    public CreateMapMarkerDto ToDto()
        => new CreateMapMarkerDto
        {
            MapAddress = MapAddress,
            MapLongitude = MapLongitude!.Value,
            MapLatitude = MapLatitude!.Value,
            Color = Color,
        };
}
