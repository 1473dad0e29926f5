/*
 * Exposes a stored map marker by copying its id, name, colour, coordinates, address and rotation
 * angle one to one from a MapMarkerDto.
 */
using Common.Enums.EntityEnums;
using JetBrains.Annotations;
using DomainServices.Dto.MapMarkers;

namespace DomainServices.Contracts.MapObjects.MapMarkers;

/// <summary>
/// Tells JetBrains code analysis not to report the type as unused.
/// </summary>
[UsedImplicitly]
public class GetMapMarkerContract
{
    public Guid MapMarkerId { get; set; }
    public string Name { get; set; }
    public MapColorsEnum Color { get; set; }
    public double MapLongitude { get; set; }
    public double MapLatitude { get; set; }
    public string MapAddress { get; set; }
    public double MarkerRotationAngle { get; set; }

    public GetMapMarkerContract()
    {
        
    }

    public GetMapMarkerContract(
        MapMarkerDto dto)
    {
        // A null dto throws ArgumentNullException naming the parameter, instead of failing on the
        // first field read.
        if (dto == null)
        {
            throw new ArgumentNullException(nameof(dto));
        }

        MapMarkerId = dto.MapMarkerId;
        Name = dto.Name;
        Color = dto.Color;
        MapLongitude = dto.MapLongitude;
        MapLatitude = dto.MapLatitude;
        MapAddress = dto.MapAddress;
        MarkerRotationAngle = dto.MarkerRotationAngle;
    }
}
