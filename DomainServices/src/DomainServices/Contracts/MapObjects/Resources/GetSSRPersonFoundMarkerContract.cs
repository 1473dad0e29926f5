/*
 * Presents one person detected by an SSR result as a map marker. It copies mission, result,
 * resource, site, person index, coordinates and detection time from an SSRPersonFoundMarkerDto.
 */
using DomainServices.Dto.Resources;

namespace DomainServices.Contracts.MapObjects.Resources;

/// <summary>
/// Represents the map markers for persons found by SSR
/// </summary>
public class GetSSRPersonFoundMarkerContract
{
    public Guid MissionId { get; set; }
    public Guid SSRResultId { get; set; }
    public Guid MissionResourceId { get; set; }
    public Guid SiteId { get; set; }
    public string MissionResourceName { get; set; }
    public int PersonIndex { get; set; }
    public double MapLongitude { get; set; }
    public double MapLatitude { get; set; }
    public DateTime DetectionDateTime { get; set; }

    public GetSSRPersonFoundMarkerContract()
    {
        
    }

    public GetSSRPersonFoundMarkerContract(
        SSRPersonFoundMarkerDto dto)
    {
        // Null input throws ArgumentNullException. Coordinates here are non-nullable doubles, so
        // every such marker has a position.
        if (dto == null)
        {
            throw new ArgumentNullException(nameof(dto));
        }

        DetectionDateTime = dto.DetectionDateTime;
        MapLatitude = dto.MapLatitude;
        MapLongitude = dto.MapLongitude;
        MissionId = dto.MissionId;
        MissionResourceId = dto.MissionResourceId;
        SiteId = dto.SiteId;
        SSRResultId = dto.SSRResultId;
        PersonIndex = dto.PersonIndex;
        MissionResourceName = dto.MissionResourceName;
    }
}
