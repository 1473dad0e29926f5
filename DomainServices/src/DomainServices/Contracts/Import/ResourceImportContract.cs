/*
 * Import form of a resource. After the base constructor copies the entity, every foreign key id is
 * cleared and the related entity's name is stored instead. The ids inside devices, special
 * equipment and stream urls are cleared as well, so the contract refers to other records only by
 * name.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;

namespace DomainServices.Contracts.Import
{
    /// <summary>
    /// Used to validate the Excel data.
    /// </summary>
    public class ResourceImportContract : AddEditResourceContract
    {
        public ResourceImportContract()
        { }

        public ResourceImportContract(Resource resource)
            : base(resource)
        {
            ResourceTypeId = null;
            RadioChannelId = null;
            SymbolId = null;
            DistrictId = null;
            DepartmentStationId = null;

            // Each name is null when its navigation property is null on the entity.
            SymbolName = resource.Symbol?.SymbolName;
            ResourceTypeName = resource.ResourceType?.Type;
            RadioChannelName = resource.RadioChannel?.Name;
            DepartmentStationName = resource.Department?.Name;
            DistrictName = resource.District?.Name;

            if (Devices is not null)
            {
                foreach (var resourceDevice in Devices)
                {
                    resourceDevice.Id = null;
                    resourceDevice.ResourceId = null;
                }
            }

            if (SpecialEquipments is not null)
            {
                foreach (var resourceSpecialEquipment in SpecialEquipments)
                {
                    resourceSpecialEquipment.SpecialEquipmentId = null;
                    resourceSpecialEquipment.ResourceId = null;
                }
            }

            // Only VideoStreamUrlId is cleared; the rest of each stream url stays as the base
            // constructor copied it.
            if (StreamInformation is not null)
            {
                foreach (var resourceStreamUrl in StreamInformation.Urls)
                {
                    resourceStreamUrl.VideoStreamUrlId = null;
                }
            }
        }

        public string? DepartmentStationName { get; set; }

        public string? RadioChannelName { get; set; }

        public string? SymbolName { get; set; }

        public string? ResourceTypeName { get; set; }

        public string? DistrictName { get; set; }
    }
}
