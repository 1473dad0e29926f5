/*
 * Describes a mission resource outside any group: ids, symbol, name, radio call and channel, type,
 * service, FMS, mission and working status, and both its current and nominal crew as
 * ResourceCrewSizeContract.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class NonGroupMissionResourcesContract
{
    public Guid Id { get; set; }
    public Guid MissionResourceId { get; set; }
    public Guid ResourceId { get; set; }
    public Guid? Symbol { get; set; }
    public string Name { get; set; }
    public string RadioCall { get; set; }
    public Guid? RadioChannel { get; set; }
    public Guid? ResourceType { get; set; }
    public ResourceServicesEnum ServiceType { get; set; }
    public ResourceCrewSizeContract ResourceCrewSize { get; set; }
    public FMSResourceStatusEnum? FMSStatus { get; set; }
    public ResourceMissionStatusEnum MissionStatus { get; set; }
    public ResourceWorkingStatusEnum WorkingStatus { get; set; }
    public ResourceCrewSizeContract NominalCrewSize { get; set; }
}
