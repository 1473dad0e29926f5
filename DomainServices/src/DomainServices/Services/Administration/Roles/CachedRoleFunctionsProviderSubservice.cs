/*
 * Looks up a role's function flags, serving them from a distributed cache when it holds them and
 * otherwise reading the role from the repository and caching the value for sixty seconds.
 * GetFunctions and RefreshCache build the same key through GetCacheKey. RefreshCache therefore
 * removes exactly the entry GetFunctions reads, and the next lookup goes back to the repository.
 */
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.Roles;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Caching.Distributed;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Roles
{
    internal class CachedRoleFunctionsProviderSubservice : ICachedRoleFunctionsProviderSubservice
    {
        private const int CacheExpirationInSeconds = 60;
        private readonly IDistributedCache cache;
        protected readonly IRepository<Role> roleRepository;

        public CachedRoleFunctionsProviderSubservice(IRepository<Role> roleRepository,
                                           IDistributedCache cache)
        {
            this.roleRepository = roleRepository;
            this.cache = cache;
        }

        public async Task RefreshCache(Guid roleId)
        {
            string cacheKey = GetCacheKey(roleId);
            await cache.RemoveAsync(cacheKey);
        }

        public async ValueTask<RoleFunctionEnum> GetFunctions(Guid? roleId)
        {
            if (!roleId.HasValue)
            {
                // A missing role id yields no flags (zero) without touching the cache or the
                // repository.
                return 0;
            }

            string cacheKey = GetCacheKey(roleId.Value);

            byte[] cachedValue = await cache.GetAsync(cacheKey);

            if (cachedValue != null)
            {
                // The cache holds the flags as the decimal text of a long, so flags 5 are stored
                // as "5". An entry that does not parse returns zero instead of falling back to the
                // repository.
                if (long.TryParse(Encoding.UTF8.GetString(cachedValue, 0, cachedValue.Length), out var functions))
                {
                    return (RoleFunctionEnum)functions;
                }
                else
                {
                    return 0;
                }
            }

            // SingleAsync throws if no role or more than one role matches the id, so nothing is
            // cached in that case.
            RoleFunctionEnum roleFunctions = await roleRepository.GetMany(x => x.Id == roleId)
                                                                  .Select(x => x.Functions)
                                                                  .SingleAsync();

            await cache.SetAsync(cacheKey, Encoding.UTF8.GetBytes(((long)roleFunctions).ToString()), new DistributedCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(CacheExpirationInSeconds)});

            return roleFunctions;
        }

        private string GetCacheKey(Guid roleId)
        {
            // Joins the class name, an underscore and the Guid's default text, giving a key of the
            // form CachedRoleFunctionsProviderSubservice_ followed by the id.
            return string.Format("{0}_{1}", nameof(CachedRoleFunctionsProviderSubservice), roleId);
        }
    }
}
