/*
 * Contract for a role's rights: built with its flags at their defaults, or filled from a
 * RoleRights value through SetRoleRights.
 */
using Common.Roles;
using Generators;

namespace DomainServices.Contracts.Administration.Roles;

[RoleRightsContractGen(RoleRightType = typeof(RoleRights))]
public partial class RoleRightsContract : RoleRightsContractBase
{
    public RoleRightsContract()
    {
    }

    public RoleRightsContract(RoleRights roleRights)
    {
        SetRoleRights(roleRights);
    }
}
