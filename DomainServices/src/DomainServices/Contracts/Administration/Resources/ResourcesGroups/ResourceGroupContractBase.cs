/*
 * Holds the fields shared by the resource group form contracts, with protected constructors so
 * only derived classes create it. The entity constructor copies a ResourceGroupTemplate's scalar
 * fields and the given devices. ExternalId, OPTA, RadioChannel and EditPermission are left for the
 * derived class or caller to set.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;

using DomainModel.Entitites;

using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;

using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Administration.Resources.ResourcesGroups
{
    public abstract class ResourceGroupContractBase
    {
        public Guid? Id { get; set; }
        /// <summary>
        /// MaxLength caps Name at 450 characters, but it is checked only when data-annotation
        /// validation runs over the object.
        /// </summary>
        [MaxLength(450)]
        [TranslatedRequired]
        public string Name { get; set; }
        [TranslatedRequired]
        public ResourceServicesEnum ServiceType { get; set; }
        public Guid? ResourceTypeId { get; set; }
        public string Information { get; set; }
        public string? Email { get; set; }
        public string LicensePlate { get; set; }
        public string Station { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public Guid? MultiMissionDepartmentId { get; set; }
        public Guid? DistrictId { get; set; }
        public bool IsActive { get; set; }
        public bool IsOwnResource { get; set; }
        public bool IsExternal { get; set; }
        public bool IsEditable { get; set; }
        public string ExternalId { get; set; }
        public string OPTA { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string RadioCall { get; set; }
        public Guid? RadioChannelId { get; set; }
        /// <summary>
        /// When the input is mapped to an entity, RadioChannel wins and RadioChannelId is used without it.
        /// </summary>
        public GetCompactRadioChannelContract RadioChannel { get; set; }
        public string SymbolBrush { get; set; }
        public Guid? SymbolId { get; set; }
        public string SymbolLabel { get; set; }
        public List<ResourceDeviceContract> Devices { get; set; }
        public EditPermissionEnum EditPermission { get; set; }

        protected ResourceGroupContractBase() { }

        /// <summary>
        /// Reads the entity without null checks. The devices argument is enumerated once into a new
        /// list, so a lazy sequence is fixed at construction time, and passing null devices throws.
        /// </summary>
        protected ResourceGroupContractBase(ResourceGroupTemplate resourceGroup, IEnumerable<ResourceDeviceContract> devices) : this()
        {
            Id = resourceGroup.Id;
            Name = resourceGroup.Name;
            // The entity's DepartmentId becomes DepartmentStationId, the reverse of the mapping in
            // the form input's GetEntity.
            DepartmentStationId = resourceGroup.DepartmentId;
            MultiMissionDepartmentId = resourceGroup.MultiMissionDepartmentId;
            Station = resourceGroup.Station;

            IsActive = resourceGroup.IsActive;
            IsExternal = resourceGroup.IsExternal;
            IsOwnResource = resourceGroup.IsOwnResource;
            RadioCall = resourceGroup.RadioCall;
            RadioChannelId = resourceGroup.RadioChannelId;
            DistrictId = resourceGroup.DistrictId;
            LicensePlate = resourceGroup.LicensePlate;
            Information = resourceGroup.Information;
            ServiceType = resourceGroup.ServiceType;
            ResourceTypeId = resourceGroup.ResourceTypeId;
            Email = resourceGroup.Email;
            Phone = resourceGroup.Phone;
            Mobile = resourceGroup.Mobile;
            SymbolBrush = resourceGroup.SymbolBrush;
            SymbolId = resourceGroup.SymbolId;
            // SymbolBrush and SymbolLabel are copied here, though the form input's FillFromEntity
            // does not read them, so the two entity-to-form paths differ on these fields.
            SymbolLabel = resourceGroup.SymbolLabel;
            Devices = devices.ToList();
            IsEditable = resourceGroup.IsEditable;
        }
    }
}
