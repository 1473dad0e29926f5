/*
 * Holds the same three members as RolesResponse: roles, available readiness types and a default
 * readiness type.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Roles;

public class RolesResponseContract
{
    public List<RoleContract> Roles { get; set; }

    public List<EnumImageContract<ReadinessTypeEnum>> ReadinessTypes { get; set; }

    public EnumImageContract<ReadinessTypeEnum> DefaultReadinessType { get; set; }
}
