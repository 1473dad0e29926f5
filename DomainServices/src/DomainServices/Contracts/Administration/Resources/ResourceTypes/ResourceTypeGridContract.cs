/*
 * Turns a ResourceType entity into a grid row, adding a translation key for its service type, its
 * symbol image, the ids of its linked roles and a combined staff string. The parameterless
 * constructor leaves everything at defaults, in which case Staff reads 0/0/0.
 */
using DomainModel.Entitites;

using Common.Enums.EntityEnums;
using Common;

namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    public class ResourceTypeGridContract
    {
        public Guid Id { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Computed on every read from the three counts, in resource leader, group leader, staff
        /// order; counts 1, 2 and 6 give "1/2/6".
        /// </summary>
        public string Staff { get => $"{RequiredResourceLeaderCount}/{RequiredGroupLeaderCount}/{RequiredStaffCount}"; }
        public string ServiceTypeName { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
        public byte[] SymbolImage { get; set; }
        public int RequiredResourceLeaderCount { get; set; }
        public int RequiredGroupLeaderCount { get; set; }
        public int RequiredStaffCount { get; set; }
        public Guid? SymbolId { get; set; }
        public List<Guid> SelectedRoleIds { get; set; }

        public ResourceTypeGridContract() { }
        public ResourceTypeGridContract(
            ResourceType resourceType)
        {
            Id = resourceType.Id;
            Type = resourceType.Type;
            Description = resourceType.Description;
            RequiredResourceLeaderCount = resourceType.RequiredResourceLeaderCount;
            RequiredGroupLeaderCount = resourceType.RequiredGroupLeaderCount;
            RequiredStaffCount = resourceType.RequiredStaffCount;
            ServiceTypeName = resourceType.ServiceType.GetTranslationKey();
            ServiceType = resourceType.ServiceType;
            // Stays null when the entity's Symbol is null.
            SymbolImage = resourceType.Symbol?.Image;
            SymbolId = resourceType.SymbolId;
            // Null, not empty, when RoleResourceTypes is null; an empty collection gives an empty
            // list.
            SelectedRoleIds = resourceType.RoleResourceTypes?.Select(x => x.RoleId).ToList();
        }
    }
}
