/*
 * Import form of a resource type that replaces the symbol id with the symbol's name, which is null
 * when Symbol is null.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;

namespace DomainServices.Contracts.Import
{
    public class ResourceTypeImportContract : FormResourceTypeInputContract
    {
        public ResourceTypeImportContract()
        { }

        public ResourceTypeImportContract(ResourceType resourceType)
            : base(resourceType)
        {
            SymbolId = null;
            SymbolName = resourceType.Symbol?.SymbolName;
        }

        public string? SymbolName { get; set; }
    }
}
