/*
 * Settable marker fields: id, optional address and coordinates, a required rotation angle, and
 * links.
 */
namespace DomainServices.Interfaces.Dto;

public interface IUpdateMapObjectMarkerDto
{
    Guid Id { get; set; }
    string? MapAddress { get; set; }
    double? MapLongitude { get; set; }
    double? MapLatitude { get; set; }
    double MarkerRotationAngle { get; set; }
    string? Links { get; set; }
}
