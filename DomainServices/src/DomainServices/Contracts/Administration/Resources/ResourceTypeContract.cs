/*
 * Read model of a resource type, copied from the entity in its only constructor. It adds a
 * translation key for the service type and has no SCBA count.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourceTypeContract
    {
        public Guid Id { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
        public string? ServiceTypeTranslationKey { get; set; }
        public string? Description { get; set; }
        public Guid? SymbolId { get; set; }
        /// <summary>
        /// Get-only, so only the constructor assigns it.
        /// </summary>
        public string? Type { get; }
        public int RequiredGroupLeaderCount { get; set; }
        public int RequiredStaffCount { get; set; }
        public int RequiredResourceLeaderCount { get; set; }

        public ResourceTypeContract(ResourceType resourceType)
        {
            Id = resourceType.Id;
            SymbolId = resourceType.SymbolId;
            ServiceType = resourceType.ServiceType;
            // Derived once from the enum by EnumHelper; setting ServiceType afterwards leaves this
            // key unchanged.
            ServiceTypeTranslationKey = EnumHelper.GetTranslationKey(resourceType.ServiceType);
            Description = resourceType.Description;
            Type = resourceType.Type;
            RequiredGroupLeaderCount = resourceType.RequiredGroupLeaderCount;
            RequiredResourceLeaderCount = resourceType.RequiredResourceLeaderCount;
            RequiredStaffCount = resourceType.RequiredStaffCount;
        }
    }
}
