/*
 * Checks whether an imported mission id exists locally and returns it, or returns null otherwise.
 * Both overloads do the same id check, so a mission is never matched by name.
 */
using DomainServices.Interfaces.Missions;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsMissionResolverService : INoneExistsDependencyResolverService
    {
        IMissionService missionService { get; }
        public NoneExistsMissionResolverService(IMissionService missionService)
        {
            this.missionService = missionService;
        }
        /// <summary>
        /// The reference dictionary is never read, so passing one changes nothing and a key missing
        /// from it does not throw.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var result = missionService.Any(key);
            if (result)
            {
                return key;
            }
            else
            {
                return null;
            }
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            var result = missionService.Any(key);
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
