/*
 * Read model of a resource type for its edit form, with symbol and service type wrapped as
 * contracts.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    public class GetResourceTypeContract
    {
        public Guid Id { get; set; }
        public string? Type { get; set; }
        public string? Description { get; set; }
        public int RequiredGroupLeaderCount { get; set; }
        public int RequiredResourceLeaderCount { get; set; }
        public int RequiredStaffCount { get; set; }
        public SymbolContract? Symbol { get; set; }
        public ServiceTypeContract? ServiceType { get; set; }

        /// <summary>
        /// The symbol comes from the separately passed Symbol entity, not from resourceType, and it
        /// is always wrapped, even when null. The service type is wrapped from the entity's enum
        /// value.
        /// </summary>
        public GetResourceTypeContract(ResourceType resourceType, Symbol symbol)
        {
            Id = resourceType.Id;
            Type = resourceType.Type;
            Description = resourceType.Description;
            RequiredGroupLeaderCount = resourceType.RequiredGroupLeaderCount;
            RequiredStaffCount = resourceType.RequiredStaffCount;
            RequiredResourceLeaderCount = resourceType.RequiredResourceLeaderCount;
            Symbol = new SymbolContract(symbol);
            ServiceType = new ServiceTypeContract(resourceType.ServiceType);
        }
    }
}
