/*
 * Resolves a resource group template id for import, either by the name stored for a key or by
 * confirming the key itself exists. It has no default: when nothing matches it returns null, and
 * the caller must deal with the missing template.
 */
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using Interfaces.CommonServices;


namespace Services.NonExistsResolver
{
    public class NoneExistsResourceGroupTemplateResolverService : INoneExistsDependencyResolverService
    {

        private IResourceGroupTemplateService  resourceGroupTemplateService;

        public NoneExistsResourceGroupTemplateResolverService(IResourceGroupTemplateService resourceGroupTemplateService)
        {
            this.resourceGroupTemplateService = resourceGroupTemplateService;
        }

        public Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> reference)
        {
            // The key is used only to fetch a name from reference, and a missing key throws
            // KeyNotFoundException; the id returned comes from the name lookup, not from key.
            Guid? resourceGroupId = resourceGroupTemplateService.GetIdByNameAsync(reference[key]).Result;

            if (resourceGroupId.HasValue)
                return resourceGroupId.Value;

            return null;

        }

        public Guid? ResolveIfNotExists(Guid key)
        {
            var resourceGroupExist = resourceGroupTemplateService.Any(key);
            if (resourceGroupExist)
                return key;
            return null;
        }
    }
}
