/*
 * Marker changes sent for a resource on a map, implementing IUpdateMapObjectMarkerDto. It carries
 * name, radio call, symbol text and brush, position and target, rotation, links, visibility,
 * monitoring id, organogram area and mission status.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Dto;
using Newtonsoft.Json;

namespace DomainServices.Dto.Resources;

public class UpdateResourceMarkerDto : IUpdateMapObjectMarkerDto
{
    public Guid Id { get; set; }
    public Guid? MapId { get; set; }
    public string Name { get; set; }
    public string RadioCall { get; set; }

    public string SymbolLabel { get; set; }
    public string SymbolBrush { get; set; }
    public string MapAddress { get; set; }
    public double? MapLongitude { get; set; }
    public double? MapLatitude { get; set; }

    public double? TargetMapLongitude { get; set; }
    public double? TargetMapLatitude { get; set; }
    public double MarkerRotationAngle { get; set; }
    /// <summary>
    /// Links uses the same JsonStringForceConverter as ResourceMarkerDto.Links.
    /// </summary>
    [JsonConverter(typeof(global::Common.JsonExt.JsonStringForceConverter))]
    public string Links { get; set; }

    public bool IsVisibleOnMap { get; set; }

    public string MonitoringId { get; set; }

    public Guid? OrganogramAreaId { get; set; }

    public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
}
