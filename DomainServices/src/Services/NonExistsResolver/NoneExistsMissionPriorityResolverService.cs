/*
 * Resolves an imported mission priority id to an existing priority, or returns null when none
 * matches, with no default. The reference overload matches by the name mapped to the key, and the
 * key-only overload checks that the priority id exists.
 */
using DomainServices.Interfaces.Administration.MissionPriorities;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsMissionPriorityResolverService : INoneExistsDependencyResolverService
    {
        IMissionPriorityService priorityService { get; }
        public NoneExistsMissionPriorityResolverService(IMissionPriorityService priorityService)
        {
            this.priorityService = priorityService;
        }
        /// <summary>
        /// The name is read through reference[key], so a missing key throws KeyNotFoundException.
        /// The async name lookup is awaited synchronously.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = priorityService.GetIdByNameAsync(reference[key]).Result;
            if (idFound != null)
            {
                return idFound;
            }
            else
            {
                return null;
            }
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            var result = priorityService.Any(key);
            if (result)
            {
                return key;
            }
            else
            {
                return null;
            }
        }
    }
}
