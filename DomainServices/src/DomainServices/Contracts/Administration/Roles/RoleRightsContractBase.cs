/*
 * Base for role-rights contracts whose defaults do nothing: SetRoleRights ignores its input and
 * GetRoleRights returns null unless a subclass overrides them.
 */
using Common.Roles;

namespace DomainServices.Contracts.Administration.Roles
{
    public abstract class RoleRightsContractBase
    {
        public virtual void SetRoleRights(RoleRights roleRights)
        {
        }

        public virtual RoleRights GetRoleRights()
        {
            return null;
        }
    }
}
