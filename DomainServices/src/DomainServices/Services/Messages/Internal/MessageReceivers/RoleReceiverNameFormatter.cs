/*
 * Formats display names for role receivers and senders, optionally prefixed with a department
 * abbreviation in the form "ABBR: Role". The Guid overloads look up role names in the role
 * configurations and read abbreviations through a distributed cache backed by the department
 * station repository. The string overloads only validate and combine the values they are given.
 * Cached abbreviations use a sliding expiration, and RefreshDepartmentStationAbbreviationCache
 * removes one department's entry so that the next lookup reads the database again.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Distributed;
using System.Text;

namespace DomainServices.Services.Messages.Internal.MessageReceivers
{
    internal class RoleReceiverNameFormatter : IRoleReceiverNameFormatter
    {
        /// <summary>
        /// Sliding window in seconds: an entry stays cached as long as it is read at least once
        /// every 60 seconds.
        /// </summary>
        private const int DepartmentAbbreviationCacheExpirationInSeconds = 60;
        private const string RoleInDepartmentFormatString = "{0}: {1}";

        private readonly IRoleConfigurationManager roleConfigurationManager;
        private readonly IRepository<DepartmentStation> departmentStationRepository;
        private readonly IDistributedCache cache;

        public RoleReceiverNameFormatter(
            IRoleConfigurationManager roleConfigurationManager,
            IRepository<DepartmentStation> departmentStationRepository,
            IDistributedCache cache
        )
        {
            this.roleConfigurationManager = roleConfigurationManager;
            this.departmentStationRepository = departmentStationRepository;
            this.cache = cache;
        }

        public async ValueTask<string> Format(Guid roleId)
        {
            var roleConfigurations = await this.roleConfigurationManager.GetRoleConfigurations();
            var roleName = roleConfigurations[roleId].Name;
            return roleName;
        }

        public async ValueTask<string> Format(Guid roleId, Guid? departmentId)
        {
            var roleConfigurations = await this.roleConfigurationManager.GetRoleConfigurations();
            // Without a department the result equals the single-argument overload. With one,
            // abbreviation "FD" and role "Driver" give "FD: Driver".
            if (departmentId.HasValue)
            {
                var departmentAbbreviation = await this.GetDepartmentAbbreviation(departmentId.Value);
                return $"{departmentAbbreviation}: {roleConfigurations[roleId].Name}";
            }

            return roleConfigurations[roleId].Name;
        }

        public ValueTask<string> Format(string roleName)
        {
            // Rejects null, empty and whitespace-only names with ArgumentException; a valid name
            // is returned as is, without trimming.
            if (string.IsNullOrWhiteSpace(roleName))
            {
                throw new ArgumentException($"'{nameof(roleName)}' cannot be null or whitespace", nameof(roleName));
            }

            return ValueTask.FromResult(roleName);
        }

        public ValueTask<string> Format(string roleName, string departmentAbbreviation)
        {
            if (string.IsNullOrWhiteSpace(roleName))
            {
                throw new ArgumentException($"'{nameof(roleName)}' cannot be null or whitespace", nameof(roleName));
            }

            // A missing or blank abbreviation falls back to the bare role name instead of
            // producing a leading ": ".
            if (!string.IsNullOrWhiteSpace(departmentAbbreviation))
            {
                return ValueTask.FromResult($"{departmentAbbreviation}: {roleName}");
            }

            return ValueTask.FromResult(roleName);
        }

        public async Task RefreshDepartmentStationAbbreviationCache(Guid departmentId)
        {
            // Uses the same key builder as the lookup, so the removal hits exactly the entry that
            // GetDepartmentAbbreviation writes.
            var cacheKey = this.GetDepartmentStationAbbreviationCacheKey(departmentId);
            await cache.RemoveAsync(cacheKey);
        }

        private string GetDepartmentStationAbbreviationCacheKey(Guid departmentId)
        {
            // There is one key per department: the fixed prefix followed by the Guid's default
            // string form.
            return $"DepartmentStationAbbreviation_{departmentId}";
        }

        private async ValueTask<string> GetDepartmentAbbreviation(Guid departmentId)
        {
            var cacheKey = GetDepartmentStationAbbreviationCacheKey(departmentId);

            var departmentAbbreviation = default(string);
            // Cache values are stored as UTF-8 bytes, so a hit is decoded with the same encoding
            // that was used for writing.
            var cachedDepartmentAbberviation = await cache.GetAsync(cacheKey);
            if (cachedDepartmentAbberviation != null)
            {
                departmentAbbreviation = Encoding.UTF8.GetString(cachedDepartmentAbberviation);
            }
            else
            {
                // SingleAsync throws when no station has this ID, so an unknown department
                // surfaces as an exception and nothing is cached.
                departmentAbbreviation = await departmentStationRepository
                    .GetAll()
                    .Where(d => d.Id == departmentId)
                    .Select(d => d.Abbreviation)
                    .SingleAsync();
                // Only a database read fills the cache. A cache hit does not rewrite the entry,
                // though reading it renews the sliding expiration.
                await cache.SetAsync(
                    key: cacheKey,
                    value: Encoding.UTF8.GetBytes(departmentAbbreviation),
                    options: new DistributedCacheEntryOptions
                    {
                        SlidingExpiration = TimeSpan.FromSeconds(DepartmentAbbreviationCacheExpirationInSeconds),
                    }
                );
            }

            return departmentAbbreviation;
        }
    }
}
