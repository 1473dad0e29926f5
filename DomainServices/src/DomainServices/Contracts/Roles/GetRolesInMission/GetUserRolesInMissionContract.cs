/*
 * Carries a user's roles in a mission together with a list of readiness types, both as plain data.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Roles.GetRolesInMission;

public class GetUserRolesInMissionContract
{
    public IEnumerable<UserRoleInMissionContract> Roles { get; set; }

    public IEnumerable<EnumImageContract<ReadinessTypeEnum>> ReadinessTypes { get; set; }
}
