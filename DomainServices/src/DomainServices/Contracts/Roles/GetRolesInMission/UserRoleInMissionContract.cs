/*
 * Describes one role a user holds in a mission, with its readiness as an enum image and an
 * optional default resource service.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Roles.GetRolesInMission;

public class UserRoleInMissionContract
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string ShortDescription { get; set; }

    public EnumImageContract<ReadinessTypeEnum> Readiness { get; set; }

    public ResourceServicesEnum? DefaultResourceService { get; set; }
}
