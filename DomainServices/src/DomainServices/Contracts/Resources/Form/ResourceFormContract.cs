/*
 * Carries one resource's form values: name, three personnel counts, radio call and channel,
 * service type, three statuses and area. It also carries the option lists for each of those
 * pickers. Id, ServiceType, FMSStatus and AreaId are nullable, so leaving them unset stays
 * distinct from an enum's zero member or Guid.Empty. DisptachStatus and RealizationStatus are not
 * nullable, so they always hold some enum value.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Resources.Form;

public class ResourceFormContract
{
    public Guid? Id { get; set; }
    public string Name { get; set; } = null!;
    public int ActualResourceLeaderCount { get; set; }
    public int ActualGroupLeaderCount { get; set; }
    public int ActualStaffCount { get; set; }
    public string? RadioCall { get; set; }
    public string? RadioChannel { get; set; }
    public ResourceServicesEnum? ServiceType { get; set; }
    public ResourceMissionStatusEnum DisptachStatus { get; set; }
    public ResourceWorkingStatusEnum RealizationStatus { get; set; }
    public FMSResourceStatusEnum? FMSStatus { get; set; }
    public Guid? AreaId { get; set; }
    public List<ServiceTypeResourceFormContract> ServiceTypes { get; set; } = null!;
    public List<DisptachStatusResourceFormContract> DisptachStatuses { get; set; } = null!;
    public List<RealizationStatusResourceFormContract> RealizationStatuses { get; set; } = null!;
    public List<FMSStatusResourceFormContract> FMSStatuses { get; set; } = null!;
    public List<ResourceFormOrganogramAreaContract> Areas { get; set; } = null!;
    public bool IsFavourite { get; set; }
}
