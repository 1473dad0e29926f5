/*
 * Resolves a special equipment id for import, either by the name stored for a key or by checking
 * that the key exists. There is no fallback item, so a miss in either overload yields null.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using Interfaces.CommonServices;

namespace Services.NonExistsResolver
{
    public class NoneExistsSpecialEquipmentResolverService :INoneExistsDependencyResolverService
    {

        private ISpecialEquipmentService specialEquipmentService;
 
        public NoneExistsSpecialEquipmentResolverService(ISpecialEquipmentService specialEquipmentService)
        {
            this.specialEquipmentService = specialEquipmentService;
        }
        public Guid? ResolveIfNotExists(Guid key , Dictionary<Guid, string> reference)
        {
            // Name lookup: reference[key] throws KeyNotFoundException when key is absent; the
            // found id, not key, is returned.
            Guid? channelId = specialEquipmentService.GetIdByNameAsync(reference[key]).Result ;

            if (channelId.HasValue)
                return channelId.Value;

            return null;
      
        }

        /// <summary>
        /// Id check: key is returned unchanged only if special equipment with that id exists.
        /// </summary>
        public Guid? ResolveIfNotExists(Guid key)
        {
            var RadioChannelExist = specialEquipmentService.Any(key);
            if (RadioChannelExist)
                return key;
            return null;
        }
    }
}
