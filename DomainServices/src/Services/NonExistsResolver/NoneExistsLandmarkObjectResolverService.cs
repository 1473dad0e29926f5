/*
 * Resolves an imported landmark object id to an existing one, or returns null when no match is
 * found. The reference overload searches by the name mapped to the key, and the single-key
 * overload returns the key only when an object with that id exists.
 */
using DomainServices.Interfaces.ObjectManagement;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsLandmarkObjectResolverService : INoneExistsDependencyResolverService
    {
        ILandmarkObjectService landmarkObjectService { get; }
        public NoneExistsLandmarkObjectResolverService(ILandmarkObjectService landmarkObjectService)
        {
            this.landmarkObjectService = landmarkObjectService;
        }
        /// <summary>
        /// The name comes from reference[key], so a key missing from the dictionary throws
        /// KeyNotFoundException before any lookup runs.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = landmarkObjectService.GetIdByNameAsync(reference[key]).Result;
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
            var result = landmarkObjectService.Any(key);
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
