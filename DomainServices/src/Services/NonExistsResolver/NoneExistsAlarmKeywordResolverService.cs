/*
 * Maps an imported alarm keyword id onto a keyword that exists locally, and falls back to the
 * import default keyword when there is no match. One overload looks up the name stored under the
 * key, and the other checks the id itself. Both wait synchronously on the keyword service's async
 * calls through Result.
 */
using DomainServices.Interfaces.Administration.AlarmKeywords;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;

namespace Services.NonExistsResolver
{
    public class NoneExistsAlarmKeywordResolverService : INoneExistsDependencyResolverService
    {

        IAlarmKeywordService alarmKeywordService { get; }
        public NoneExistsAlarmKeywordResolverService(IAlarmKeywordService alarmKeywordService)
        {
            this.alarmKeywordService = alarmKeywordService;
        }
        /// <summary>
        /// The key must be in reference, or the dictionary indexer throws KeyNotFoundException. A
        /// match is decided by the stored name, not the key, so the returned id can differ from the
        /// key.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            var idFound = alarmKeywordService.GetIdByNameAsync(reference[key]).Result;
            if (idFound != null)
            {
                return idFound.Value;
            }
            else
            {
                return alarmKeywordService.GetDefaultForImport().Result;
            }
        }

        /// <summary>
        /// The key is returned unchanged when a keyword with that id exists. Otherwise the import
        /// default replaces it.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key)
        {
            var result = alarmKeywordService.Any(key);
            if (result)
            {
                return key;
            }
            else
            {
                return alarmKeywordService.GetDefaultForImport().Result;
            }
        }
    }
}
