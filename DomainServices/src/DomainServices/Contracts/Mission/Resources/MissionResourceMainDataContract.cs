/*
 * Basic identity of a resource within a mission: optional mission resource id, resource id,
 * symbol, name, radio call, service type, and whether it groups others or belongs to a grouping
 * resource.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class MissionResourceMainDataContract
{
    public Guid? Id { get; set; }
    public Guid ResourceId { get; set; }
    public Guid? Symbol { get; set; }
    public string Name { get; set; }
    public string RadioCall { get; set; }
    public bool IsGroupingResource { get; set; }
    public Guid? GroupingResourceId { get; set; }
    public ResourceServicesEnum ServiceType { get; set; }
}
