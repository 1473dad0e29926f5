/*
 * Carries the add and edit form input for a department station and converts it to and from the
 * DepartmentStation entity. GetEntity writes fields onto a new or given entity, FillFromEntity
 * reads them back, and MergeContract overlays non-blank REST API values onto this instance.
 * Mission sharing duration is in hours here but milliseconds on the entity, so both directions
 * convert it. Role ids and Active Directory groups are read from the entity but not written back,
 * and the ArcGIS fields and email server connection are copied in neither direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Common;
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Attributes.Validation;
using MiviZo.RestApi.Contracts.Department;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Settings.Shared;

namespace DomainServices.Contracts.Administration.DepartmentsStations
{
    public class DepartmentStationFormInputContract : IFormInputContract, IConvertableToEntity<DepartmentStation>, IArcgisAccountInput, IFillableFromEntity<DepartmentStation>
    {
        /// <summary>
        /// Null for a new station; GetEntity copies it only onto an entity it creates, and
        /// GetUniqueValueContract uses Guid.Empty in its place.
        /// </summary>
        public Guid? Id { get; set; }

        /// <summary>
        /// Gets or sets the department station name
        /// </summary>
        [TranslatedRequired]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the department station abbreviation
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Gets or sets the department station phone number used for communicating.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the email for department station used for communicating.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the department station city
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the department station postcode
        /// </summary>
        public string PostCode { get; set; }

        /// <summary>
        /// Gets or sets the department station street
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// Gets or sets the department station street number.
        /// </summary>
        public string StreetNumber { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this department station is leading
        /// </summary>
        public bool IsLeading { get; set; }

        public bool HasExternalMissionOwner { get; set; }

        /// <summary>
        /// Gets or sets if the shared departments have access to external missions
        /// </summary>
        public bool HasSharedAccessToExternalMissions { get; set; }

        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// Filled from the entity's role links, or null when that collection is null.
        /// </summary>
        public Guid[] RoleIds { get; set; }

        public Guid? ParentId { get; set; }

        public string MapAddress { get; set; }

        public double? MapLongitude { get; set; }

        public double? MapLatitude { get; set; }

        /// <summary>
        /// In hours; for example 1.5 becomes 5,400,000 milliseconds on the entity.
        /// </summary>
        public double MissionSharingDuration { get; set; }

        public string ArcgisUserName { get; set; }
        public string ArcgisPassword { get; set; }
        public bool IsArcgisPasswordChanged { get; set; }

        public string ExternalId { get; set; }
        public bool IsMain { get; set; }

        public List<ActiveDirectoryGroupInfoDto> ActiveDirectoryGroups { get; set; }
        public int DepartmentRights { get; set; }
        public EmailFormInputContract EmailServerConnection { get; set; }

        #region Methods

        public DepartmentStationFormInputContract()
        {
        }

        /// <summary>
        /// departmentStation must not be null, nor its Active Directory group link collection,
        /// which FillFromEntity enumerates directly.
        /// </summary>
        public DepartmentStationFormInputContract(DepartmentStation departmentStation)
        {
            FillFromEntity(departmentStation);
        }

        /// <summary>
        /// Uniqueness is checked on Name and Abbreviation, with ExternalId passed as its own
        /// argument.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id ?? Guid.Empty, ExternalId, new List<string> { Name,
                Abbreviation });
        }

        /// <summary>
        /// Writes onto entity, or onto a new DepartmentStation when entity is null, and returns
        /// that same instance. A given entity keeps its own Id.
        /// </summary>
        public DepartmentStation GetEntity(DepartmentStation entity = null)
        {
            if (entity == null)
            {
                entity = new DepartmentStation();
                if (Id != null) entity.Id = (Guid)Id;
            }

            // Hours to milliseconds, for example 2 hours gives 7,200,000.
            entity.MissionSharingDuration = TimeSpan.FromHours(MissionSharingDuration).TotalMilliseconds;

            entity.Name = Name;
            entity.Abbreviation = Abbreviation;
            entity.Phone = Phone;
            entity.Email = Email;
            entity.City = City;
            entity.PostCode = PostCode;
            entity.Street = Street;
            entity.StreetNumber = StreetNumber;
            entity.Description = Description;
            entity.IsLeading = IsLeading;
            entity.ExternalMissionOwner = HasExternalMissionOwner;
            entity.SharedAccessToExternalMissions = HasSharedAccessToExternalMissions;
            entity.MapAddress = MapAddress;
            entity.MapLatitude = MapLatitude;
            entity.MapLongitude = MapLongitude;
            entity.ParentId = ParentId;

            entity.IsMain = IsMain;
            entity.ExternalId = ExternalId;
            // Set true on every call, whatever the contract holds.
            entity.AllowExternalIdChange = true;

            entity.DepartmentRights = DepartmentRights;

            // A null DeleteDate clears any delete date already on the entity.
            entity.DeleteDate = DeleteDate;

            return entity;
        }

        public void FillFromEntity(DepartmentStation entity)
        {
            // Milliseconds back to hours, for example 5,400,000 gives 1.5.
            MissionSharingDuration = TimeSpan.FromMilliseconds(entity.MissionSharingDuration).TotalHours;

            Id = entity.Id;
            Name = entity.Name;
            Abbreviation = entity.Abbreviation;
            Phone = entity.Phone;
            Email = entity.Email;
            City = entity.City;
            PostCode = entity.PostCode;
            Street = entity.Street;
            StreetNumber = entity.StreetNumber;
            Description = entity.Description;
            IsLeading = entity.IsLeading;
            HasExternalMissionOwner = entity.ExternalMissionOwner;
            HasSharedAccessToExternalMissions = entity.SharedAccessToExternalMissions;
            MapAddress = entity.MapAddress;
            MapLatitude = entity.MapLatitude;
            MapLongitude = entity.MapLongitude;
            ParentId = entity.ParentId;
            ExternalId = entity.ExternalId;
            // Each link's ActiveDirectoryGroup must be loaded, as it is dereferenced directly.
            ActiveDirectoryGroups = entity.DepartmentStationActiveDirectoryGroups.Select(x => new ActiveDirectoryGroupInfoDto
            {
                Name = x.ActiveDirectoryGroup.Name,
                Sid = x.ActiveDirectoryGroup.Sid
            }).ToList();
            // RoleIds becomes null, not empty, when the entity has no role link collection.
            RoleIds = entity.RoleDepartmentStations?.Select(x => x.RoleId).ToArray();
            IsMain = entity.IsMain;
            DeleteDate = entity.DeleteDate;
            DepartmentRights = entity.DepartmentRights;
        }

        /// <summary>
        /// Changes this instance in place and returns it. Name, Abbreviation and Phone are replaced
        /// only by non-blank values, latitude and longitude only by non-null ones, and every other
        /// field stays. For example, a contract with Name "  " and Phone "123" changes only Phone.
        /// </summary>
        public DepartmentStationFormInputContract MergeContract(DepartmentRestApiContract contract)
        {
            var departmentStationFormInput = this;

            if (!string.IsNullOrWhiteSpace(contract.Name))
            {
                departmentStationFormInput.Name = contract.Name;
            }

            if (!string.IsNullOrWhiteSpace(contract.Abbreviation))
            {
                departmentStationFormInput.Abbreviation = contract.Abbreviation;
            }

            if (!string.IsNullOrWhiteSpace(contract.Phone))
            {
                departmentStationFormInput.Phone = contract.Phone;
            }

            if (contract.MapLatitude != null)
            {
                departmentStationFormInput.MapLatitude = contract.MapLatitude;
            }

            if (contract.MapLongitude != null)
            {
                departmentStationFormInput.MapLongitude = contract.MapLongitude;
            }

            return departmentStationFormInput;
        }

        #endregion
    }
}
