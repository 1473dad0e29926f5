/*
 * Form input for creating or editing a resource group template, mapped both ways to a
 * ResourceGroupTemplate. Validate reports a missing group leader and an empty member list.
 * GetEntity copies scalar fields onto an entity, and FillFromEntity reads those fields back plus
 * the members, leader, devices and administrative stations. Members, GroupLeaderId, Devices and
 * AdministrativeDepartmentStations flow only from entity to form, since GetEntity does not write
 * them.
 */
using Common;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;

using DomainServices.Contracts.Administration.Resources.ResourceDevices;

using DomainServices.Interfaces.Administration.Common;

using System.ComponentModel.DataAnnotations;

using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Resources.ResourcesGroups
{
    public class AddEditResourceGroupFormInputContract : ResourceGroupContractBase, IValidatableObject, IConvertableToEntity<ResourceGroupTemplate>, IFillableFromEntity<ResourceGroupTemplate>, IHasAdministrativeDepartmentStationsContract
    {
        public List<Guid> Members { get; set; }
        public Guid? GroupLeaderId { get; set; }
        public List<Guid> AdministrativeDepartmentStations { get; set; }
        public AdministrativeEntityCreator? Creator { get; set; }
        public bool IsEditable { get; set; }

        /// <summary>
        /// Both checks run independently, so input with no leader and no members yields two
        /// results. Results are produced lazily as the caller enumerates them. Each message is the
        /// ToString of a ValidationErrorTranslation holding the translation key, and no member
        /// names are attached to the results.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var validationTranslations = new List<ValidationErrorTranslation>();

            if (GroupLeaderId is null)
            {
                validationTranslations.Add(new ValidationErrorTranslation() { TranslationKey = "ResourceGroupForm_MissingGroupLeader" });
            }

            // A null list and an empty list both count as having no members.
            if (Members == null || !Members.Any())
            {
                validationTranslations.Add(new ValidationErrorTranslation() { TranslationKey = "ResourceGroupForm_NoMembers" });
            }

            foreach (var validationTranslation in validationTranslations)
            {
                yield return new ValidationResult(validationTranslation.ToString());
            }
        }

        /// <summary>
        /// Falls back to the default Guid when Id is null. The values passed along are Name and the
        /// enum name of ServiceType from ToString.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id ?? default, new List<string>() { Name, ServiceType.ToString() });
        }

        /// <summary>
        /// Updates the given entity or a new one. Id, members, leader, devices and administrative
        /// stations are not written here, and the creator goes through SetCreator rather than a
        /// plain assignment.
        /// </summary>
        public ResourceGroupTemplate GetEntity(ResourceGroupTemplate? entity = null)
        {
            if (entity is null)
            {
                entity = new ResourceGroupTemplate();
            }

            entity.Name = Name;
            entity.Station = Station;
            entity.IsActive = IsActive;
            entity.IsExternal = IsExternal;
            entity.IsOwnResource = IsOwnResource;
            entity.RadioCall = RadioCall;
            // The channel id comes from the nested channel object when present, otherwise from
            // RadioChannelId.
            entity.RadioChannelId = RadioChannel?.Id ?? RadioChannelId;
            entity.DistrictId = DistrictId;
            entity.LicensePlate = LicensePlate;
            entity.Information = Information;
            entity.ServiceType = ServiceType;
            entity.SymbolId = SymbolId;
            // The form's DepartmentStationId maps onto the entity's DepartmentId.
            entity.DepartmentId = DepartmentStationId;
            entity.MultiMissionDepartmentId = MultiMissionDepartmentId;
            entity.ResourceTypeId = ResourceTypeId;
            entity.Email = Email;
            entity.Phone = Phone;
            entity.Mobile = Mobile;
            entity.SetCreator(Creator);
            entity.IsEditable = IsEditable;

            return entity;
        }

        /// <summary>
        /// Unlike GetEntity, this also reads Id and the related collections.
        /// ResourceGroupTemplateDevices and ResourceGroupTemplateMembers are dereferenced directly,
        /// so they must be non-null, while a null AdministrativeDepartmentStations just leaves that
        /// list null. SymbolBrush, SymbolLabel and IsEditable are not read back.
        /// </summary>
        public void FillFromEntity(ResourceGroupTemplate entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            Station = entity.Station;
            IsActive = entity.IsActive;
            IsExternal = entity.IsExternal;
            IsOwnResource = entity.IsOwnResource;
            RadioCall = entity.RadioCall;
            RadioChannelId = entity.RadioChannelId;
            DistrictId = entity.DistrictId;
            LicensePlate = entity.LicensePlate;
            Information = entity.Information;
            ServiceType = entity.ServiceType;
            SymbolId = entity.SymbolId;
            DepartmentStationId = entity.DepartmentId;
            MultiMissionDepartmentId = entity.MultiMissionDepartmentId;
            ResourceTypeId = entity.ResourceTypeId;
            Email = entity.Email;
            Phone = entity.Phone;
            Mobile = entity.Mobile;
            Creator = entity.Creator;
            AdministrativeDepartmentStations = entity.AdministrativeDepartmentStations?.Select(q => q.AdministrativeDepartmentStationId).ToList();

            // Each device's ResourceId is the group template's own id, not a value taken from the
            // device.
            Devices = entity.ResourceGroupTemplateDevices.Select(x => new ResourceDeviceContract { Id = x.ResourceDevice.Id, ResourceId = entity.Id, OPTA = x.ResourceDevice.OPTA, MonitoringId = x.ResourceDevice.MonitoringId, ConnectionType = global::Common.Enums.EntityEnums.ResourceDeviceConnectionType.ResourceId }).ToList();

            // Takes the first member flagged as group leader; with none flagged, GroupLeaderId is
            // null. The leader also remains in Members, which keeps every member.
            GroupLeaderId = entity.ResourceGroupTemplateMembers.Where(x => x.IsGroupLeadingResource).FirstOrDefault()?.ResourceId;

            Members = entity.ResourceGroupTemplateMembers.Select(x => x.ResourceId).ToList();
        }

        public AddEditResourceGroupFormInputContract() : base() { }

        /// <summary>
        /// Runs the base parameterless constructor, then fills everything from the entity.
        /// </summary>
        public AddEditResourceGroupFormInputContract(ResourceGroupTemplate resourceGroupTemplate) : this()
        {
            FillFromEntity(resourceGroupTemplate);
        }
    }
}
