/*
 * Holds nullable resource, single-mission resource and grouping resource ids, a monitoring id and
 * an OPTA value, together with a list of resources that use a device.
 */
using DomainServices.Contracts.Administration.Resources.ResourceDevices;

namespace DomainServices.Contracts.Mission.Resources.ResourceDevices;

public class ResourceDeviceUsagesContract {
    public Guid? ResourceId { get; set; }
    public Guid? SingleMissionResourceId { get; set; }
    public Guid? GroupingResourceId { get; set; }
    public string? MonitoringId { get; set; }
    public string? OPTA { get; set; }
    public List<ResourceUsingDeviceContract> Resources { get; set; }
}
