/*
 * Criteria for filtering one mission's resources by area, service, mission status, text query,
 * sectors, staging and organogram filter types. Flags cover doctor, transport and subsector
 * resources and multi-mission mode. Nullable criteria can be left unset, and the flags default to
 * false.
 */
using System;
using System.Collections.Generic;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceFilterContract
{
    public Guid MissionId { get; set; }
    public Guid? AreaId { get; set; }
    public ResourceServicesEnum? ResourceService { get; set; }
    public ResourceMissionStatusEnum? ResourceMissionStatus { get; set; }
    public ResourceOrganogramFilterTypeEnum? ResourceOrganogramFilterType { get; set; }
    public string Query { get; set; }
    public List<Guid> SectorList { get; set; }
    public ResourceOrganogramFilterTypeEnum? SectorFilterType { get; set; }
    public Guid? StagingId { get; set; }
    public ResourceOrganogramFilterTypeEnum? StagingFilterType { get; set; }
    public bool ShowDoctorResources { get; set; }
    public bool ShowTransportResources { get; set; }
    public bool ShowSubsectorsResources { get; set; }
    public bool isMultiMission { get; set; }
}
