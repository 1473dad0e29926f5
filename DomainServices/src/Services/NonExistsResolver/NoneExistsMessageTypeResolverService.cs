/*
 * Maps an imported message type id to a local message type, and falls back to the import default
 * type when no match exists. One overload matches by the name stored under the key in reference,
 * and the other keeps the key when that id exists. Both block on async calls through Result.
 */
using DomainServices.Interfaces.Administration.MessageTypes;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsMessageTypeResolverService : INoneExistsDependencyResolverService
    {
        IMessageTypeService messageTypeService { get; }
        public NoneExistsMessageTypeResolverService(IMessageTypeService messageTypeService)
        {
            this.messageTypeService = messageTypeService;
        }
        /// <summary>
        /// The key must be in reference, or KeyNotFoundException is thrown. A name match returns
        /// the local id, which may differ from the key.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = messageTypeService.GetIdByNameAsync(reference[key]).Result;
            if (idFound != null)
            {
                return idFound;
            }
            else
            {
                return messageTypeService.GetDefaultForImport().Result;
            }
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            var result = messageTypeService.Any(key);
            if (result)
            {
                return key;
            }
            else
            {
                return messageTypeService.GetDefaultForImport().Result;
            }
        }
    }
}
