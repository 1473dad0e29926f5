/*
 * Resolves an imported department or station id to a local one, or returns null when nothing
 * matches, so callers must handle a missing dependency themselves. The name-based overload
 * searches by the name stored under the key in reference. The id-based overload keeps the key only
 * if that id exists.
 */
using DomainServices.Interfaces.Administration.DepartmentsStations;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsDepartmentResolverService : INoneExistsDependencyResolverService
    {

        IDepartmentStationService departmentStationService { get; }
        public NoneExistsDepartmentResolverService(IDepartmentStationService departmentStationService)
        {
            this.departmentStationService = departmentStationService;
        }
        /// <summary>
        /// Throws KeyNotFoundException when the key is absent from reference. The lookup blocks on
        /// the async call through Result.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = departmentStationService.GetIdByNameAsync(reference[key]).Result;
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
            var result = departmentStationService.Any(key);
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
