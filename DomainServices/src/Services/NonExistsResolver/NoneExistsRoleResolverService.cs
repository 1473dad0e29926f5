/*
 * Resolves a role id for import by name or by id. Roles have no default: when the role is not
 * found, null is returned.
 */
using DomainServices.Interfaces.Administration.Roles;
using Interfaces.CommonServices;

namespace Services.NonExistsResolver
{
    public class NoneExistsRoleResolverService :INoneExistsDependencyResolverService
    {

        private IRoleService roleService;
 
        public NoneExistsRoleResolverService(IRoleService roleService)
        {
            this.roleService = roleService;
        }
        public Guid? ResolveIfNotExists(Guid key , Dictionary<Guid, string> reference)
        {
            // The name comes from reference[key], which throws KeyNotFoundException when key is
            // absent.
            Guid? roleId = roleService.GetIdByNameAsync(reference[key]).Result ;

            if (roleId.HasValue)
                return roleId.Value;

            return null;
      
        }

        /// <summary>
        /// Returns key only when a role with that id exists.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key)
        {
            var RoleExist = roleService.Any(key);
            if (RoleExist)
                return key;
            return null;
        }
    }
}
