/*
 * Carries the resource form values submitted for saving, plus the MissionId the resource belongs
 * to. Unlike ResourceFormContract, ServiceType and FMSStatus are not nullable here. An omitted
 * value therefore arrives as each enum's default member rather than as null, and only Id and
 * AreaId can stay unset.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Resources.Form;
public class ResourceFormInputContract
{
    public Guid? Id { get; set; }
    public string Name { get; set; } = null!;
    public int ActualResourceLeaderCount { get; set; }
    public int ActualGroupLeaderCount { get; set; }
    public int ActualStaffCount { get; set; }
    public string? RadioCall { get; set; }
    public string? RadioChannel { get; set; }
    public ResourceServicesEnum ServiceType { get; set; }
    public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
    public ResourceWorkingStatusEnum ResourceWorkingStatus { get; set; }
    public FMSResourceStatusEnum FMSStatus { get; set; }
    public Guid MissionId { get; set; }
    public bool IsFavourite { get; set; }
    public Guid? AreaId { get; set; }
}
