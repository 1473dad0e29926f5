/*
 * Maps an imported message subtype id to a local subtype, and falls back to the import default
 * subtype when the lookup fails. The reference overload matches by the name stored for the key,
 * and the other overload checks the id directly. Async service calls are waited on synchronously
 * through Result.
 */
using DomainServices.Interfaces.Administration.MessageSubTypes;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsMessageSubTypeResolverService : INoneExistsDependencyResolverService
    {
        IMessageSubTypeService messageSubTypeService { get; }
        public NoneExistsMessageSubTypeResolverService(IMessageSubTypeService messageSubTypeService)
        {
            this.messageSubTypeService = messageSubTypeService;
        }
        /// <summary>
        /// A key absent from reference throws KeyNotFoundException. A found id is returned as is,
        /// even if it differs from the key.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = messageSubTypeService.GetIdByNameAsync(reference[key]).Result;
            if (idFound != null)
            {
                return idFound;
            }
            else
            {
                return messageSubTypeService.GetDefaultForImport().Result;
            }
        }

        /// <summary>
        /// An existing id is kept unchanged. An unknown id is swapped for the import default.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key)
        {
            var result = messageSubTypeService.Any(key);
            if (result)
            {
                return key;
            }
            else
            {
                return messageSubTypeService.GetDefaultForImport().Result;
            }
        }
    }
}
