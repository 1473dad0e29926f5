/*
 * Returns a list of roles together with the available readiness types and one readiness type
 * marked as the default.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Roles;

public class RolesResponse
{
    public List<RoleContract> Roles { get; set; }

    public List<EnumImageContract<ReadinessTypeEnum>> ReadinessTypes { get; set; }

    public EnumImageContract<ReadinessTypeEnum> DefaultReadinessType { get; set; }
}
