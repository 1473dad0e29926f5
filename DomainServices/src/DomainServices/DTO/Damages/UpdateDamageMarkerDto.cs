/*
 * Marker changes for a damage: address, coordinates, rotation and links, shaped to the
 * IUpdateMapObjectMarkerDto contract.
 */
using System;
using DomainServices.Interfaces.Dto;

namespace DomainServices.Dto.Damages;

public class UpdateDamageMarkerDto : IUpdateMapObjectMarkerDto
{
    public Guid Id { get; set; }
    public string? MapAddress { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public double MarkerRotationAngle { get; set; }
    public string? Links { get; set; }
}
