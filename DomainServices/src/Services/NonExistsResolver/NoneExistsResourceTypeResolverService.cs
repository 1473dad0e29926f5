/*
 * Maps a resource type reference onto a usable type id during import. A name lookup or an id check
 * is tried first, and when that fails the service's default import resource type is returned
 * instead.
 */
using DomainServices.Interfaces.Administration.ResourceType;
using Interfaces.CommonServices;


namespace Services.NonExistsResolver
{
    public class NoneExistsResourceTypeResolverService : INoneExistsDependencyResolverService
    {

        private IResourceTypeService resourceTypeService;
 
        public NoneExistsResourceTypeResolverService(IResourceTypeService resourceTypeService)
        {
            this.resourceTypeService = resourceTypeService;
        }
        public Guid? ResolveIfNotExists(Guid key , Dictionary<Guid, string> reference)
        {
            // reference[key] throws KeyNotFoundException if key is absent; otherwise the stored
            // name is looked up.
            Guid? resourceTypeId = resourceTypeService.GetIdByNameAsync(reference[key]).Result ;

            if (resourceTypeId.HasValue)
                return resourceTypeId.Value;

            return resourceTypeService.GetDefaultForImport().Result;
      
        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            // An existing id is passed back as is, so key and result match only in this branch.
            var resourceTypeExist = resourceTypeService.Any(key);
            if (resourceTypeExist)
                return key;
            return resourceTypeService.GetDefaultForImport().Result;
        }
    }
}
