/*
 * Resolves an imported district id to a local district, or returns null when none fits, with no
 * default substitute. One overload matches by the name that reference holds for the key, and the
 * other keeps the key when that district id already exists.
 */
using DomainServices.Interfaces.Administration.District;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsDistrictResolverService : INoneExistsDependencyResolverService
    {
        IDistrictService districtService { get; }
        public NoneExistsDistrictResolverService(IDistrictService districtService)
        {
            this.districtService = districtService;
        }
        /// <summary>
        /// The key must be in reference, otherwise the indexer throws KeyNotFoundException. The
        /// name search is awaited synchronously.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = districtService.GetIdByNameAsync(reference[key]).Result;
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
            var result = districtService.Any(key);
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
