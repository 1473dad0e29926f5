/*
 * Resolves a user id for import, by name or by id, and substitutes the user service's default
 * import user when no match is found.
 */
using DomainServices.Interfaces.Administration.Users;
using Interfaces.CommonServices;

namespace Services.NonExistsResolver
{
    public class NoneExistsUserResolverService :INoneExistsDependencyResolverService
    {

        private IUserService userService;
 
        public NoneExistsUserResolverService(IUserService userService)
        {
            this.userService = userService;
        }

        public Guid? ResolveIfNotExists(Guid key , Dictionary<Guid, string> reference)
        {
            // The name comes from reference[key], which throws KeyNotFoundException for an absent
            // key.
            Guid? userId = userService.GetIdByNameAsync(reference[key]).Result ;

            if (userId.HasValue)
                return userId.Value;

            return userService.GetDefaultForImport().Result;
      
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            // Returns key unchanged only when a user with that id exists.
            var userExist = userService.Any(key);
            if (userExist)
                return key;
            return userService.GetDefaultForImport().Result;
        }
    }
}
