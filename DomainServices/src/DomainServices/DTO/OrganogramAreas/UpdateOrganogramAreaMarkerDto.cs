/*
 * Carries the editable marker fields of one organogram area, identified by Id. It implements
 * IUpdateMapObjectMarkerDto, so it can be passed wherever that interface is accepted.
 */
using DomainServices.Interfaces.Dto;
using System;

namespace DomainServices.Dto.OrganogramAreas;

public class UpdateOrganogramAreaMarkerDto : IUpdateMapObjectMarkerDto
{
    public Guid Id { get; set; }
    public string SymbolLabel { get; set; }
    public string MapAddress { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }
    public double MarkerRotationAngle { get; set; }
    public Guid? SymbolId { get; set; }
    public string Links { get; set; }
}
