/*
 * Resolves a victim triage location id for import, either by the name stored for a key or by
 * checking that the key itself exists. There is no default location: when nothing matches, null is
 * returned and the caller must handle it.
 */
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using Interfaces.CommonServices;


namespace Services.NonExistsResolver
{
    public class NoneExistsVictimTriageLocationResolverService : INoneExistsDependencyResolverService
    {

        private IVictimTriageLocationService victimTriageLocationService ;

        public NoneExistsVictimTriageLocationResolverService(IVictimTriageLocationService victimTriageLocationService)
        {
            this.victimTriageLocationService = victimTriageLocationService;
        }

        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            // reference[key] throws KeyNotFoundException when key is absent; the id returned comes
            // from the name lookup.
            Guid? VictimTriageLocationId = victimTriageLocationService.GetIdByNameAsync(reference[key]).Result;

            if (VictimTriageLocationId.HasValue)
                return VictimTriageLocationId.Value;

            return null;
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            // Id check: key is returned unchanged only when that location exists.
            var VictimTriageLocationExist = victimTriageLocationService.Any(key);
            if (VictimTriageLocationExist)
                return key;
            return null;
        }
    }
}
