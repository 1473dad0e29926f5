/*
 * Holds a requested change to a map marker's position and appearance and turns it into an
 * UpdateMapMarkerDto.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainServices.Dto.MapMarkers;

namespace DomainServices.Contracts.MapObjects.MapMarkers;

/// <summary>
/// Represents the new map marker position and appearance
/// </summary>
public class UpdateMapMarkerContract
{
    [TranslatedRequired]
    public Guid? MapMarkerId { get; set; }

    [TranslatedRequired]
    public Guid? MapId { get; set; }

    public string Name { get; set; }

    public string MapAddress { get; set; }

    public MapColorsEnum Color { get; set; }

    [TranslatedRequired]
    public double? MapLongitude { get; set; }

    [TranslatedRequired]
    public double? MapLatitude { get; set; }

    [TranslatedRequired]
    public double? MarkerRotationAngle { get; set; }

    /// <summary>
    /// Only the id and rotation angle are unwrapped: a missing value throws
    /// InvalidOperationException with a message naming the field. Null coordinates pass through as
    /// null. MapId is validated as required but is not copied into the dto. The method is internal,
    /// so only this assembly can call it.
    /// </summary>
    internal UpdateMapMarkerDto ToDto()
        => new UpdateMapMarkerDto
        {
            Id = this.MapMarkerId ?? throw new InvalidOperationException("MapMarkerId value is required"),
            Name = this.Name,
            Color = this.Color,
            MapAddress = this.MapAddress,
            MapLongitude = this.MapLongitude,
            MapLatitude = this.MapLatitude,
            MarkerRotationAngle = this.MarkerRotationAngle ?? throw new InvalidOperationException("MarkerRotationAngle value is required"),
        };
}
