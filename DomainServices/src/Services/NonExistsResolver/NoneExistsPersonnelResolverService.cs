/*
 * Resolves an imported personnel id to an existing person record, or returns null when there is no
 * match. The reference overload searches by the name stored for the key, and the key-only overload
 * returns the key when that id exists.
 */
using DomainServices.Interfaces.Administration.Resources.Personnel;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsPersonnelResolverService : INoneExistsDependencyResolverService
    {
        IPersonnelService personnelService { get; }
        public NoneExistsPersonnelResolverService(IPersonnelService personnelService)
        {
            this.personnelService = personnelService;
        }
        /// <summary>
        /// A key missing from reference throws KeyNotFoundException. The name lookup blocks on its
        /// task through Result.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = personnelService.GetIdByNameAsync(reference[key]).Result;
            if (idFound != null)
            {
                return idFound.Value;
            }
            else
            {
                return null;
            }
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            var result = personnelService.Any(key);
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
