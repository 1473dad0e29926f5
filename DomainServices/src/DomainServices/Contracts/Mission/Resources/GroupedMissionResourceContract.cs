/*
 * Describes one grouping of mission resources by type name, mission status and an optional service
 * type; GetResourceSummarySearchContract takes a list of these.
 */
using Common.Attributes.Validation;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class GroupedMissionResourceContract
{
    public string TypeName { get; set; }
    public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
    public ResourceServicesEnum? ServiceType { get; set; }
}
