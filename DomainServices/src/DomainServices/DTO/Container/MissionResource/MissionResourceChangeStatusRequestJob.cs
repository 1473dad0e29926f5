/*
 * Job item requesting a status change for a mission resource, carrying a deadline, a health icon
 * and the target status. A wrapper class holds a list of such requests.
 */
using System;
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Container.MissionResource;

public class MissionResourceChangeStatusRequestDto : BaseJobItemDto
{

    public DateTime Deadline { get; set; }

    public string? HealthStatusIcon { get; set; }

    public Guid MissionResourceId { get; set; }
    public Guid MissionId { get; set; }

    public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }

    /// <summary>
    /// Only the resource id and site are set here; deadline, mission and status are assigned
    /// afterward through the setters.
    /// </summary>
    public MissionResourceChangeStatusRequestDto(Guid missionResourceId, Guid siteId) : base(siteId)
    {
        MissionResourceId = missionResourceId;
    }

    /// <summary>
    /// Keyed by the mission resource id, so requests for the same resource share one key.
    /// </summary>
    public override Guid GetKeyId()
    {
        return MissionResourceId;
    }
}

public class MissionResourceChangeStatusRequestListDto
{
    public List<MissionResourceChangeStatusRequestDto> RequestList { get; set; }
}
